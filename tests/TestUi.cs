using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace TalmeRio.Tests
{
    /// <summary>
    /// The helpers the test classes share (`using static TalmeRio.Tests.TestUi;`): SQL over
    /// SqliteFunc's private connection, the message pump, reflection on the forms' private members
    /// and their WebView2 page. A class that needs one to behave otherwise keeps its own copy, which
    /// hides this one.
    /// </summary>
    public static class TestUi
    {
        public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        // ---- SQL on the open community database ----

        public static SqliteConnection Conn => (SqliteConnection)typeof(SqliteFunc).GetField("conn", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>The first value of a query as text; null for no row or NULL.</summary>
        public static string Q(string sql)
        {
            using (var c = new SqliteCommand(sql, Conn))
            {
                object o = c.ExecuteScalar();
                return o == null || o is DBNull ? null : Convert.ToString(o);
            }
        }

        /// <summary>The first value of a query as Convert.ToString gives it ("" for no row or NULL).</summary>
        public static string Val(string sql)
        {
            using (var c = new SqliteCommand(sql, Conn)) return Convert.ToString(c.ExecuteScalar());
        }

        public static void Exec(string sql)
        {
            using (var c = new SqliteCommand(sql, Conn)) c.ExecuteNonQuery();
        }

        /// <summary>Runs sql (an insert) and returns last_insert_rowid().</summary>
        public static int Add(string sql)
        {
            Exec(sql);
            return Convert.ToInt32(Q("select last_insert_rowid()"));
        }

        /// <summary>A fresh community (TestDb) with the WinForms synchronization context the forms' awaits need.</summary>
        public static void Fresh()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            TestDb.NewCommunity();
        }

        // ---- the message pump ----

        /// <summary>Ten rounds of Application.DoEvents, 5 ms apart.</summary>
        public static void Pump()
        {
            for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(5); }
        }

        /// <summary>Application.DoEvents, times times in a row.</summary>
        public static void DoEvents(int times)
        {
            for (int i = 0; i < times; i++) Application.DoEvents();
        }

        // ---- reflection ----

        /// <summary>The field name of o (any access, declared on its type or a base type).</summary>
        public static T F<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, Any);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object F(object o, string name) => F<object>(o, name);

        public static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Any).Invoke(o, args);
        public static void Click(object o, string field, int i) => F<ImgBn[]>(o, field)[i].PerformClick();
        public static TextBox[] Tx(object o) => F<TextBox[]>(o, "txs");

        public static string AlertText(Form f) => F<TextBox[]>(f, "txsAlert")[0].Text;

        /// <summary>
        /// Runs act, answering every FormAlert it shows (the one in FormAlert.form) with Yes/OK;
        /// returns their texts. Classes that answer otherwise keep their own Alerts.
        /// </summary>
        public static List<string> Alerts(Action act)
        {
            var seen = new List<string>();
            var t = new System.Windows.Forms.Timer { Interval = 20 };
            bool disposed = false;
            t.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never answer a later test's alert
                var form = (Form)typeof(FormAlert).GetField("form", Any).GetValue(null);
                if (form == null || !form.Visible) return;
                seen.Add(AlertText(form));
                Call(form, "BnAlertAcc", "0", "");
            };
            t.Start();
            try { act(); } finally { disposed = true; t.Stop(); t.Dispose(); }
            return seen;
        }

        const BindingFlags DialogNP = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Runs action, answering each modal dialog it opens: a FormAlert prompt gets yes (or no), a
        /// message gets its only button, a file dialog gets file, a folder dialog gets folder.
        /// Returns the alert texts in order.
        /// </summary>
        public static List<string> Dialogs(Action action, bool yes = true, string file = null, string folder = null)
        {
            var texts = new List<string>();
            var t = new System.Windows.Forms.Timer { Interval = 20 };
            bool disposed = false;
            t.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never answer a later test's dialog
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || !f.Modal) continue;
                    if (f is FormAlert)
                    {
                        texts.Add(F<TextBox[]>(f, "txsAlert")[0].Text);
                        bool msgOnly = F<ImgBn[]>(f, "bnsAlert")[2].Visible;
                        typeof(FormAlert).GetMethod("BnAlertAcc", DialogNP).Invoke(f, new object[] { !msgOnly && yes ? "0" : "1", "" });
                    }
                    else
                    {
                        object owner = f.GetType().GetField("owner", DialogNP)?.GetValue(f);
                        if (owner is FileDialog fd)
                        {
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", DialogNP).GetValue(fd)).Text = file;
                            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", DialogNP).Invoke(fd, new object[] { null, EventArgs.Empty });
                        }
                        else if (owner is FolderBrowserDialog fb)
                        {
                            typeof(FolderBrowserDialog).GetField("selectedPath", DialogNP).SetValue(fb, folder);
                            f.DialogResult = DialogResult.OK;
                        }
                    }
                }
            };
            t.Start();
            try { action(); }
            finally { disposed = true; t.Stop(); t.Dispose(); }
            return texts;
        }

        // ---- the WebView2 page ----

        public static CoreWebView2 Web(object f, string wv = "wv1") => F<WebView2>(f, wv).CoreWebView2;

        /// <summary>The page's HTML as the form last set it.</summary>
        public static string Html(object f) => Web(f).LastHtml;

        /// <summary>The page's HTML with its entities decoded (Mono's HtmlEncode also encodes CJK text); null before any page.</summary>
        public static string Decoded(object f) => System.Net.WebUtility.HtmlDecode(Web(f).LastHtml);

        /// <summary>The page's text as the browser shows it (entities decoded); "" before any page.</summary>
        public static string Page(object f, string wv = "wv1") => System.Net.WebUtility.HtmlDecode(Web(f, wv).LastHtml ?? "");

        /// <summary>A call of the page's script to the program: HtmlCall.method(args).</summary>
        public static object CallPage(object f, string method, params object[] args) => Web(f).InvokeHost("HtmlCall", method, args);
    }
}
