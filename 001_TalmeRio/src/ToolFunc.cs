/*
 * Static helpers that read machine identifiers through WMI, split an amount into instalments,
 * download a page as text and read the screen's DPI scaling. The WMI and web helpers log caught
 * failures through ErrorFunc and return an empty string instead of throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;

//檢查硬體ID使用
using System.Management;
using System.Windows.Forms;

using System.Linq;
using System.Drawing;

using System.Runtime.InteropServices;

namespace TalmeRio
{
    public static class ToolFunc
    {
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = true)]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// GetDeviceCaps indexes for horizontal and vertical logical pixels per inch.
        /// </summary>
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        /// <summary>
        /// Reads ProcessorId from each Win32_Processor instance, skips null values, concatenates
        /// them and prefixes "x", so the result starts with a letter even when no ID is found.
        /// </summary>
        public static string GetHardDiskNo()
        {
            string tmpHard = "x";//英文字母開頭
            string strID=""; 
            ManagementClass mc = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (mo.Properties["ProcessorId"].Value != null)
                    strID += mo.Properties["ProcessorId"].Value.ToString();
            }
            tmpHard += strID;
            return tmpHard;
        }

        //訂價金額,分期數值,回傳分期金額
        public static int[] GetMutiPay(int bill, int mutis)
        {
            int[] result = new int[mutis];
            // Integer division already truncates, so tmp1 is bill / mutis, and mutis must be at
            // least 1 or this line or the array size throws. The last instalment takes the
            // remainder: bill 1000 and mutis 3 give tmp1 333 and [333, 333, 334].
            int tmp1 =Convert.ToInt32( Math.Floor(Convert.ToDouble(bill/mutis)) );

            for(int i = 0; i < mutis - 1; i++)
            {
                result[i]=tmp1;
            }
            result[mutis-1] = bill -((mutis-1) * tmp1);
            return result;
        }

        //採用Microsoft Windows的WMI技術
        public static string GetUniqueID()
        {
            string uniqueID = string.Empty;
            try
            {
                // Takes the UUID of the first Win32_ComputerSystemProduct row only; a
                // ManagementException leaves the result empty.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystemProduct");
                ManagementObjectCollection collection = searcher.Get();
                foreach (ManagementObject obj in collection)
                {
                    uniqueID =  obj["UUID"].ToString();
                    break;
                }
            }
            catch (ManagementException ex)
            {
                ErrorFunc.LogError(ex.Message, 123);
            }
            return uniqueID;
        }

        public static string GetWebPageContent(string url)
        {
            string result = string.Empty;
            try
            {
                // On a WebException the error is logged, the user is alerted and an empty string
                // is returned, the same value an empty page would give.
                using (WebClient webClient = new WebClient())
                {
                    result = webClient.DownloadString(url);
                }
            }
            catch (WebException ex)
            {
                ErrorFunc.LogError(ex.Message, 123);
                FormAlert.Show("請確定網路連線正常!!", true);
                return "";
            }
            return result;
        }

        public static int CheckSn(string sn)
        {          
            return 0;           
        }

        /// <summary>
        /// Divides the screen DC's DPI by the 96 DPI baseline and returns the smaller axis, e.g.
        /// 144 DPI gives 1.5.
        /// </summary>
        public static float GetScreenScaling()
        {
            // 获取设备上下文（DC）
            IntPtr hdc = GetDC(IntPtr.Zero);

            // 获取系统DPI
            int dpiX = GetDeviceCaps(hdc, LOGPIXELSX);
            int dpiY = GetDeviceCaps(hdc, LOGPIXELSY);

            // 计算缩放比例
            float scaleX = dpiX / 96f; // 96是标准DPI，Windows默认DPI为96
            float scaleY = dpiY / 96f;

            // 釋放設備上下文
            ReleaseDC(IntPtr.Zero, hdc);
            return Math.Min(scaleX, scaleY);
        }

        /// <summary>
        /// Returns 96 times the X scale in both dimensions, which equals DpiX; for example, 120 DPI
        /// gives a scale of 1.25 and a SizeF of 120 by 120.
        /// </summary>
        public static SizeF GetScalingFactorCfg()
        {
            float scalingFactor = 0;
            // 建立Graphics物件以存取螢幕資訊
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                // 取得縮放因子（以100%為基準）
                scalingFactor = graphics.DpiX / 96;
            }

            // 輸出縮放因子

            float uix = 96;
            float datax = uix * scalingFactor;
            SizeF sz = new SizeF(datax, datax);
            return sz;
        }

        public static float GetScalingFactorCfgWeb()
        {
            float scalingFactor=0;
            // 建立Graphics物件以存取螢幕資訊
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {              
                scalingFactor = graphics.DpiX / 96; // 96是預設的DPI值
            }            
            // Reciprocal of the X scale, e.g. 120 DPI gives 1 / 1.25 = 0.8.
            return 1/scalingFactor;
        }


    }
}
