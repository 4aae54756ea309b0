using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TalmeRio.Tests
{
    /// <summary>
    /// A fresh community for a job's test: made and opened as the community menu does (MutiDbAdd,
    /// InitOpt, FormInit.LoadBase) in a working directory of its own, then set up as FormMain_Load
    /// does after its licence and expiry checks (GlobalState.Init and the repair steps).
    /// </summary>
    public static class TestDb
    {
        public static string NewCommunity()
        {
            string dir = Path.Combine(Path.GetTempPath(), "talmerio_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ResetForms();
            SqliteFunc.CloseDb();
            SqliteFunc.DbMainClose();
            Directory.SetCurrentDirectory(dir);
            GlobalState.adminMode = false;
            GlobalState.InitBase();
            int n = SqliteFunc.MutiDbAdd();
            SqliteFunc.InitOpt(n);
            FormInit.LoadBase();
            GlobalState.Init();
            SqliteFunc.RunFixBug();
            SqliteFunc.FixTable1();
            SqliteFunc.FixTable3();
            return dir;
        }

        /// <summary>
        /// The program keeps its windows in static fields (FormX.Core, GlobalState.formX): a test
        /// starts with none of them left from the one before.
        /// </summary>
        static void ResetForms()
        {
            foreach (Type t in typeof(SqliteFunc).Assembly.GetTypes())
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!typeof(Control).IsAssignableFrom(f.FieldType) || f.IsInitOnly || f.IsLiteral) continue;
                    if (f.GetValue(null) is Control c && !c.IsDisposed) c.Dispose();
                    f.SetValue(null, null);
                }
            }
        }
    }
}
