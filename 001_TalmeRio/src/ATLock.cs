using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // Licence and online lock checks. CheckLocal gates FormMain and every report viewer. Written
    // by the [start] issue; declared now so every file compiles.
    public static class ATLock
    {
        // The reason CheckLocal failed; the report viewers show it.
        public static string msg = "";

        // FormMain.cs adds 168 to it for the version label.
        public static string arpIdx = "0";

        // FormMain.cs (false), every FormView* ShowWindow (true)
        public static bool CheckLocal(bool forReport)
        {
            throw new NotImplementedException("[start]");
        }

        // FormMain.cs (G4/4), FormAlertAdmin.cs
        public static void UploadDb()
        {
            throw new NotImplementedException("[start]");
        }

        // FormAdmin.cs: the server's reply "code#msg#...", or "-1" when offline.
        public static string CheckNetTool(string sn, string key, Dictionary<string, string> pars)
        {
            throw new NotImplementedException("[start]");
        }

        // FormAdmin.cs
        public static string GetHC(bool full)
        {
            throw new NotImplementedException("[start]");
        }
    }
}
