using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace TalmeRio
{
    /// <summary>
    /// Licence and online lock checks. CheckLocal gates FormMain and every report viewer.
    /// <para>The licence of a community is the registry row of its menu slot (db/dbmain.db):
    /// state 1 (生效中) with its serial number (sn) and the code the licence server handed out
    /// (hc). Only the licence server sets them (FormAdmin FixSn after the server agrees, a restore
    /// by serial number). The server is the maker's (PublicVar.siteMainURL); here it refuses every
    /// request (no key, no pass), so no community becomes licensed and the checks stay failing.</para>
    /// </summary>
    public static class ATLock
    {
        // The reason CheckLocal failed; the report viewers show it.
        public static string msg = "";

        // FormMain.cs adds 168 to it for the version label.
        public static string arpIdx = "0";

        /// <summary>
        /// FormMain.cs (false), every FormView* ShowWindow (true): whether the open community is
        /// licensed. On false, msg says why.
        /// </summary>
        public static bool CheckLocal(bool forReport)
        {
            msg = "";
            if (!SqliteFunc.IsDbOpen())
            {
                msg = "尚未開啟社區!!";
                return false;
            }
            if (GlobalState.adminMode)
            {
                // The maker's staff, signed in to the admin site, open a community downloaded from
                // it; its licence is still the licence server's to grant.
                if (string.IsNullOrEmpty(GlobalFunc.Site_JWT))
                {
                    msg = "管理者尚未登入!!";
                    return false;
                }
                string[] pp = CheckNetTool(GlobalState.adminModeSn, "", new Dictionary<string, string> { { "opt", "login" } }).Split('#');
                if (SqlFunc.GetNumIntNoErr(pp[0]) != 1)
                {
                    msg = pp.Length > 1 ? pp[1] : "沒有連網路!!";
                    return false;
                }
                return true;
            }
            string[] row = SqliteFunc.DbMainGetRow(SqliteFunc.cfgDbNo);
            if (row == null)
            {
                msg = "此社區不在社區選單中!!";
                return false;
            }
            int state = SqlFunc.GetNumIntNoErr(row[2]);
            if (state != 1)
            {
                msg = state == 0 ? "此社區授權待驗證!!" : state == -1 ? "此社區授權待連線!!" : "此社區授權已過期!!";
                return false;
            }
            if (row[0].Length == 0)
            {
                msg = "此社區尚未輸入序號!!";
                return false;
            }
            if (row[1].Length == 0)
            {
                msg = "此社區授權碼不符!!";
                return false;
            }
            return true;
        }

        /// <summary>
        /// FormMain.cs (G4/4 資料上傳), FormAlertAdmin.cs (備份): a local backup, then the upload to
        /// the licence server, whose reply is shown.
        /// </summary>
        public static void UploadDb()
        {
            if (!SqliteFunc.IsDbOpen())
            {
                FormAlert.Show("尚未開啟社區!!", true);
                return;
            }
            SqliteFunc.ForBackup("資料上傳", false);
            string[] snKey = GlobalState.adminMode ? new string[] { GlobalState.adminModeSn, "" } : SqliteFunc.DbMainGetDb(SqliteFunc.cfgDbNo);
            Dictionary<string, string> par = new Dictionary<string, string>();
            par.Add("opt", "updb");
            string ret = CheckNetTool(snKey[0], snKey[1], par);
            if (ret == "-1")
            {
                FormAlert.Show("沒有連網路!!", true);
                return;
            }
            string[] pp = ret.Split('#');
            if (pp.Length < 2 || SqlFunc.GetNumIntNoErr(pp[0]) != 1)
            {
                FormAlert.Show("資料上傳失敗!!\r\n" + (pp.Length > 1 ? pp[1] : ""), true);
                return;
            }
            FormAlert.Show("資料上傳完成~", true);
        }

        /// <summary>
        /// FormAdmin.cs, SqliteFunc.RestoreDbStart: a request to the licence server with the
        /// slot's serial number and code and the parameters (opt=login, fixsn, restore, updb).
        /// The reply is "code#msg#arg#arg" (code 1 agreed, below 0 refused), or "-1" when offline.
        /// The server here refuses every request.
        /// </summary>
        public static string CheckNetTool(string sn, string key, Dictionary<string, string> pars)
        {
            string opt = pars != null && pars.ContainsKey("opt") ? pars["opt"] : "";
            string who = string.IsNullOrEmpty(sn) ? "" : " " + sn;
            return "-2#授權伺服器拒絕: 序號" + who + " 未授權!!#" + opt + "#" + GetHC(false);
        }

        /// <summary>
        /// FormAdmin.cs: this machine's code (computer name and network cards hashed), the
        /// licence binds a community to it. full: "XXXX-XXXX-XXXX-XXXX", else 8 characters.
        /// </summary>
        public static string GetHC(bool full)
        {
            StringBuilder sb = new StringBuilder(Environment.MachineName ?? "");
            try
            {
                List<string> macs = new List<string>();
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    string mac = ni.GetPhysicalAddress().ToString();
                    if (mac.Length > 0 && mac.Trim('0').Length > 0) macs.Add(mac);
                }
                macs.Sort(StringComparer.Ordinal);
                foreach (string m in macs) sb.Append('|').Append(m);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError("GetHC:" + e.Message, PublicVar.ErrNoBase);
            }
            byte[] h;
            using (SHA1 sha = SHA1.Create())
            {
                h = sha.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
            }
            StringBuilder hex = new StringBuilder();
            for (int i = 0; i < 8; i++) hex.Append(h[i].ToString("X2"));
            string s = hex.ToString();
            if (!full) return s.Substring(0, 8);
            return s.Substring(0, 4) + "-" + s.Substring(4, 4) + "-" + s.Substring(8, 4) + "-" + s.Substring(12, 4);
        }
    }
}
