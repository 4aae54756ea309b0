using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members that the [meeting-settings] issue writes: 會議與設定 (jobs 98-119).
    // Declared now so every file compiles; each body throws until that issue fills it in.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // FormCfgs.cs
        public static int CfgSave1(string[] data, bool isNow)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static int CfgSave2(string[] data, bool isNow)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static int CfgSave3(string[] data, bool isNow)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static int CfgSave4(string[] data, bool isNow)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static int CfgSave5(string[] data)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static int CfgSave6(string[] data)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgReport.cs
        public static void CfgSavePath(string path)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static void DelCfgRe2()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static void DelCfgRe3()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static void DelCfgRe4()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static void DelCfgRe5()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static void DelCfgRe6()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanel2()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormInComeMain_1.cs, FormCfgs.cs
        public static string[] GetCfgPanel3()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanel4()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanel5()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanel6()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanelRe2()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanelRe3()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanelRe4()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgs.cs
        public static string[] GetCfgPanelRe5()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgReport.cs
        public static int SaveCfgAppRTitle(string title)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgReport.cs
        public static int SaveCfgAppUseDay(string s1, string s2, string s3, string s4, int s7, string s8, string[] s9, string s20, string s21, string s22, string s23, string s24, string s25, string s26)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgReport.cs
        public static void SaveReportYearIONote(string note)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgReport.cs
        public static List<string[]> GetXlsDataCom()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormCfgReport.cs
        public static int XlsComUpload(List<string[]> coms)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static int DelMeet()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static Dictionary<int, int> GetMeetHouseAll()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static List<string[]> GetMeetHouseGroup()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static List<string[]> GetMeetHouseList(string area, int page)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static List<string[]> GetMeetListLog()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static string[] GetMeetSetup()
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeetlogInfo.cs
        public static List<string[]> GetMeetlogInfo(int ino)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static int RunMakeMeet(int v1, int v2, int v3)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static int SaveMeet(Dictionary<int, int> hhnStates)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static void SaveStep1(string name, string time)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // FormMeeting.cs
        public static void SaveStep2(string v0, string v1, string v5, string v2, string v3, string v6, string v8)
        {
            throw new NotImplementedException("[meeting-settings]");
        }
    }
}
