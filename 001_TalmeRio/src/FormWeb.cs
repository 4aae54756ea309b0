using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // In-app browser for the API and DOC portal pages, G5/0 and G5/1 (jobs 134-136). Written by
    // the [site] issue; declared now so every file compiles.
    public class FormWeb : Form
    {
        // The one open window; ShowWindow makes it.
        static FormWeb core;

        // FormMain.cs
        public static void ShowWindow(FormMain main, string url)
        {
            throw new NotImplementedException("[site]");
        }

        // FormMain.cs calls this on every page switch, so it does not throw: with no window open
        // there is nothing to hide.
        public static void HideWindow()
        {
            if (core != null && !core.IsDisposed)
            {
                core.Hide();
            }
        }
    }
}
