/*
 * Reads and writes NPOI sheet cells as strings and checks whether a file can be opened
 * exclusively. GetCell turns each cell type into text and turns any NPOI error into a logged "".
 * PutCell creates missing rows and cells, so it can write anywhere on a sheet. IsFileLocked tries
 * an exclusive open and treats a sharing failure as locked.
 */
using System;
using System.Globalization;
using System.IO;
using NPOI.SS.UserModel;

namespace TalmeRio
{
    /// <summary>
    /// NPOI 工作表的儲存格讀寫, 以及檔案是否被其他程式 (例如 Excel) 開啟中的檢查。
    /// </summary>
    public static class NPOIFunc
    {
        /// <summary>
        /// 取得儲存格的文字 (去除前後空白); 沒有列、沒有儲存格或空白時回傳 ""。
        /// 數值不帶多餘的小數 (12345.0 => "12345"), 日期格式的數值以 yyyy-MM-dd 表示,
        /// 公式取其快取結果。
        /// </summary>
        public static string GetCell(ISheet sheet, int row, int col)
        {
            // A null sheet or a negative index returns "" before NPOI is called.
            if (sheet == null || row < 0 || col < 0) return "";
            IRow r = sheet.GetRow(row);
            if (r == null) return "";
            ICell c = r.GetCell(col);
            if (c == null) return "";
            try
            {
                CellType t = c.CellType;
                // For a formula, the type of its cached result is used and nothing is evaluated,
                // so the text reflects the workbook's last calculation.
                if (t == CellType.Formula) t = c.CachedFormulaResultType;
                switch (t)
                {
                    case CellType.String:
                        return (c.StringCellValue ?? "").Trim();
                    case CellType.Numeric:
                        if (DateUtil.IsCellDateFormatted(c))
                        {
                            DateTime? d = c.DateCellValue;
                            return d.HasValue ? d.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";
                        }
                        // Whole numbers lose their ".0", and other values are limited to at most
                        // 10 decimals.
                        return NumToString(c.NumericCellValue);
                    case CellType.Boolean:
                        return c.BooleanCellValue ? "TRUE" : "FALSE";
                    case CellType.Blank:
                    case CellType.Error:
                        return "";
                    default:
                        return (c.ToString() ?? "").Trim();
                }
            }
            catch (Exception e)
            {
                // Any read error is logged and returned as "", which looks the same to callers as
                // an empty cell.
                ErrorFunc.LogError("[NPOI讀取] " + e.Message, 711);
                return "";
            }
        }

        /// <summary>
        /// 寫入儲存格文字, 列與儲存格不存在時建立; null 寫成空字串。
        /// </summary>
        public static void PutCell(ISheet sheet, int row, int col, string value)
        {
            if (sheet == null || row < 0 || col < 0) return;
            IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
            ICell c = r.GetCell(col) ?? r.CreateCell(col);
            // Always stores a string, so a number written here becomes a text cell.
            c.SetCellValue(value ?? "");
        }

        /// <summary>
        /// 檔案被其他程式獨佔開啟時回傳 true; 不存在的檔案回傳 false。
        /// </summary>
        public static bool IsFileLocked(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
            try
            {
                // FileShare.None succeeds only if no other handle is open, and ReadWrite also
                // needs write permission.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    fs.Close();
                }
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                // 唯讀檔案可讀取, 不算被鎖定
                try
                {
                    // A read-only file fails the ReadWrite open with UnauthorizedAccessException;
                    // this read open then fails with IOException only when another process holds
                    // the file open for writing.
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        fs.Close();
                    }
                    return false;
                }
                catch (IOException)
                {
                    return true;
                }
            }
            catch (IOException)
            {
                // An IOException here is taken to mean a sharing violation, so the file counts as
                // locked.
                return true;
            }
        }

        private static string NumToString(double v)
        {
            // Treats values within 1e-9 of a whole number as whole and prints them without
            // decimals: 12345.0000000001 gives "12345". The 1e15 bound keeps the cast to long
            // within range.
            if (Math.Abs(v - Math.Round(v)) < 1e-9 && Math.Abs(v) < 1e15)
                return ((long)Math.Round(v)).ToString(CultureInfo.InvariantCulture);
            // Rounds to at most 10 decimals and drops trailing zeros, so 0.1 + 0.2
            // (0.30000000000000004) prints as "0.3" and 12.5 prints as "12.5".
            return v.ToString("0.##########", CultureInfo.InvariantCulture);
        }
    }
}
