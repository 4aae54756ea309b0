/*
 * Automates Excel over COM. One shared Excel application is created on demand and torn down by
 * killing its process. A demo routine builds, styles and saves a small report in its own Excel
 * instance. Helpers write, style, merge and read single cells on a worksheet passed in, using
 * one-based row and column numbers as Excel does. The address parser instead turns text such as
 * "B3" into zero-based indices. Errors from reading cells and from killing the process are logged,
 * not thrown.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Process = System.Diagnostics.Process;

namespace TalmeRio
{
    public static class ExcelFunc
    {
        /// <summary>
        /// Shared application instance. It is null until GetExcelApp first runs, and Quit resets it
        /// to null, so a later GetExcelApp starts a fresh instance.
        /// </summary>
        static Application _excelApp;

        /// <summary>
        /// Win32 call that reports the id of the process owning a window handle; KillExcel uses it
        /// to get from Excel's window to its process.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int ProcessId);

        /// <summary>
        /// Activates the COM class for the CLSID below on first use and caches it, so every caller
        /// shares one instance until Quit.
        /// </summary>
        public static Application GetExcelApp()
        {
            if (_excelApp == null)
            {
                _excelApp = (Application)Activator.CreateInstance(
                    Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            }
            return _excelApp;
        }

        /// <summary>
        /// Ends the cached instance by killing its process rather than calling Application.Quit,
        /// then clears the field. If nothing was created, it only resets the field.
        /// </summary>
        public static void Quit()
        {
            if (_excelApp != null)
            {
                KillExcel(_excelApp);
            }
            _excelApp = null;
        }

        /// <summary>
        /// Starts its own Excel instance, separate from the cached one. It fills a header, three
        /// data rows and a total, colours them, saves, and shuts that instance down.
        /// </summary>
        public static void MakeExcel()
        {
            string fileName = @"D:\downloads\test";
            // The interop's CoClass makes the same Excel.Application (CLSID 00024500-...); COM
            // activation by CLSID is not supported off Windows, where the stand-in is built.
            Application excelApp = new Application();
            excelApp.Visible = true;                //是否彈出檔案視窗
            excelApp.DisplayAlerts = false;         //是否啟動警告訊息視窗
            excelApp.Workbooks.Add(Type.Missing);   //增加Excel活頁
            _Workbook workbook = excelApp.Workbooks[1]; //取得該Excel活頁簿

            workbook.Activate();                    //啟動該活頁簿
            Range _range;                           //宣告範圍區域
            _Worksheet excelSheet = null;

            try
            {
                excelSheet = (_Worksheet)workbook.Worksheets[1];    //取得活頁工作表名稱
                excelSheet.Name = "工作表測試";                     //設定該工作表名稱
                excelSheet.Activate();                              //啟動該工頭表

                excelApp.Cells[1, 1] = "Excel測試";                 //在欄1,列1 填入 Excel測試 字串
                excelApp.Cells[1, 1] = "名稱";                      //在欄1,列1 填入 名稱 字串
                excelApp.Cells[1, 2] = "數量";                      //在欄1,列2 填入 數量 字串

                _range = excelSheet.Range[excelSheet.Cells[1, 1], excelSheet.Cells[1, 2]]; //指定範圍，即A1及B1

                _range.Select();                                    //並且指定選取
                _range.Font.Color = System.Drawing.ColorTranslator.ToOle(Color.White);  //將字改成白色
                _range.Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.DimGray); //底色改成灰色

                excelApp.Cells[2, 1] = "AA";    //在欄2-1 填入 AA
                excelApp.Cells[2, 2] = "10";    //在欄2-2 填入 10

                excelApp.Cells[3, 1] = "BB";    //在欄3-1 填入 BB
                excelApp.Cells[3, 2] = "20";    //在欄3-2 填入 20

                excelApp.Cells[4, 1] = "CC";    //在欄4-1 填入 CC
                excelApp.Cells[4, 2] = "30";    //在欄4-2 填入 30

                excelApp.Cells[5, 1] = "總計";  //在欄5-1 填入 總計
                excelApp.Cells[5, 2].Formula = "=SUM(B" + 2 + ":B" + 4 + ")"; //在欄5-2 填入 =SUM(B2:B4) 進行計算總合

                //由以下 _range = excelSheet.Range[excelSheet.Cells[5, 1], excelSheet.Cells[5, 2]]; 指令得知， x = 5 及 y = 1 和 y = 2 其範圍由左上角座標 5-1 為起點 到 y = 1 和 y = 2 為終點
                _range = excelSheet.Range[excelSheet.Cells[5, 1], excelSheet.Cells[5, 2]]; //指定範圍，即A5及B5
                _range.Select();                                                           //並且指定選取
                _range.Font.Color = System.Drawing.ColorTranslator.ToOle(Color.Red);       //將字改成紅色
                _range.Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Yellow); //底色改成黃色

                // A1:B5 covers the whole table; the fixed width of 20 set after AutoFit is the
                // width that remains for columns A and B.
                _range = excelSheet.Range[excelSheet.Cells[1, 1], excelSheet.Cells[5, 2]]; //指定範圍，即A1、A5、B1及B5
                _range.Select();                                                           //並且指定選取
                _range.Columns.AutoFit();                                                  //自動延伸 a 欄位，使 A5 和 B5 可以完整顯示
                _range.ColumnWidth = 20;                                                   //改變网格寬度為20

                // A save failure is caught here so the message can point at a file in use. Any
                // other failure falls to the outer catch, and both paths go on to the cleanup
                // below.
                try
                {
                    workbook.SaveAs(fileName,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    Console.WriteLine("儲存文件於 " + Environment.NewLine + fileName);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("儲存檔案出錯，檔案可能正在使用" + Environment.NewLine + ex.Message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("產生報表時出錯！" + Environment.NewLine + ex.Message);
            }
            // Closes without saving, since SaveAs already wrote the file, then quits and releases
            // the COM object.
            workbook.Close(false, Type.Missing, Type.Missing);
            excelApp.Quit();

            if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);   //釋放Excel資源

            workbook = null;
            excelSheet = null;
            _range = null;
            excelApp = null;

            GC.Collect();   //強行啟動垃圾回收
        }

        /// <summary>
        /// Writes text to the cell at row r, column h (both one-based), sets font size, colours,
        /// bold and a border, and returns the range for further styling. ColumnWidth applies to the
        /// whole column, so the last call for a column sets its width.
        /// </summary>
        public static Range SetXlsCell(Worksheet ws, int r, int h, string v, Color fc, int sz, Color bc, bool isBold = false, int width = 40)
        {
            Range r1 = ws.Cells[r, h];

            r1.Value = v;
            r1.Font.Size = sz;
            r1.Font.Color = System.Drawing.ColorTranslator.ToOle(fc);
            r1.Interior.Color = System.Drawing.ColorTranslator.ToOle(bc);
            r1.Font.Bold = isBold;
            r1.Borders.LineStyle = XlLineStyle.xlContinuous;
            r1.ColumnWidth = width;         //改變欄位寬度

            return r1;
        }

        /// <summary>
        /// Sets fill and border only. The default empty string still overwrites any value already
        /// in the cell.
        /// </summary>
        public static Range SetXlsCellBackColor(Worksheet ws, int r, int h, Color bc, string v = "") //僅背景
        {
            Range r1 = ws.Cells[r, h];
            r1.Interior.Color = System.Drawing.ColorTranslator.ToOle(bc);
            r1.Value = v;
            r1.Borders.LineStyle = XlLineStyle.xlContinuous;
            return r1;
        }

        public static Range SetXlsCellValue(Worksheet ws, int r, int h, string v)
        {
            Range r1 = ws.Cells[r, h];
            r1.Value = v;
            r1.Borders.LineStyle = XlLineStyle.xlContinuous;
            return r1;
        }

        /// <summary>
        /// Columns are given as letters such as "A" to "C", rows as one-based numbers. The
        /// rectangle between the two corners becomes one merged cell.
        /// </summary>
        public static void MergeColumns(Worksheet sheet, string startColumn, string endColumn, int startRow, int endRow)
        {
            Range range = sheet.Range[sheet.Cells[startRow, startColumn], sheet.Cells[endRow, endColumn]];
            range.Merge();//Merge the cells
        }

        /// <summary>
        /// Returns the cell's value as text, or "" on failure. An empty cell has a null Value, so
        /// ToString throws; the error is logged and "" is returned.
        /// </summary>
        public static string GetCell(Worksheet ws, int r, int h)
        {
            string zc2 = "";
            try
            {
                Range r1 = ws.Cells[r, h];
                zc2 = r1.Value.ToString();
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message);
            }

            return zc2;
        }

        /// <summary>
        /// Accepts only letters followed by digits, such as "B12". Absolute forms like "$B$12",
        /// ranges and sheet-qualified names do not match.
        /// </summary>
        public static bool IsExcelCell(string inputData)
        {
            // 正则表达式匹配Excel单元格的格式
            string pattern = @"^[A-Za-z]+[0-9]+$";
            // 检查输入是否匹配Excel单元格格式
            return Regex.IsMatch(inputData, pattern);
        }

        /// <summary>
        /// Converts an address like "AB12" into zero-based indices: the letters "AB" give column 27
        /// and "12" gives row 11. Returns false when the rest after the letters is not an integer,
        /// as in "AB" or "AB1C". In that case TryParse leaves rowNumber at 0 while columnNumber
        /// still holds the letters' value.
        /// </summary>
        public static bool ParseCellAddress(string address, out int rowNumber, out int columnNumber)
        {
            rowNumber = -1;
            columnNumber = -1;

            // Separate letters and digits
            string columnLetters = "";
            // Collects only the leading run of letters. An address that starts with a digit yields
            // no letters, so the column becomes -1.
            for (int i = 0; i < address.Length; i++)
            {
                char letter = address[i];
                if (char.IsLetter(letter))
                {
                    columnLetters += letter;
                }
                else
                {
                    break; // Stop iterating after the first non-letter character
                }
            }

            // Convert column letters to numbers
            columnNumber = ColumnNameToNumber(columnLetters);

            // Convert row part (digits) to number
            if (int.TryParse(address.Substring(columnLetters.Length), out rowNumber))
            {
                rowNumber = rowNumber - 1; //因為 excel 的 row 是從 1 開始的
                return true; // Conversion successful
            }
            else
            {
                return false; // Conversion failed
            }
        }

        /// <summary>
        /// Reads the letters as base-26 digits with A=1. For "AB": 0*26+1=1, then 1*26+2=28, and
        /// subtracting one gives 27. Letters are upper-cased first, so "ab" gives the same result,
        /// and empty input returns -1.
        /// </summary>
        private static int ColumnNameToNumber(string columnName)
        {
            int columnNumber = 0;
            for (int i = 0; i < columnName.Length; i++)
            {
                // Convert each letter to its corresponding number
                char letter = char.ToUpperInvariant(columnName[i]);
                columnNumber = columnNumber * 26 + (letter - 'A' + 1);
            }
            return columnNumber - 1; //因為 excel 的 column 是從 1 開始的
        }

        /// <summary>
        /// Finds the process that owns Excel's main window through its Hwnd and kills it. This ends
        /// Excel even while COM references are still held. Any failure, for example when the
        /// process has already exited, is logged instead of thrown.
        /// </summary>
        static void KillExcel(Application theApp)
        {
            int id = 0;
            IntPtr t = new IntPtr(theApp.Hwnd);
            Process k = null;
            try
            {
                GetWindowThreadProcessId(t, out id);
                k = Process.GetProcessById(id);

                if (k != null)
                {
                    k.Kill();
                    k.Dispose();
                }
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
            }
        }
    }
}
