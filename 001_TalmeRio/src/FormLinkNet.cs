using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // The link-net page, G5/2 (job 137). Written by the [site] issue; declared now so every file
    // compiles.
    public class FormLinkNet : Form
    {
        // FormMain.cs sets its MdiParent after ShowWindow.
        public static FormLinkNet Core;

        // FormMain.cs
        public static void ShowWindow()
        {
            throw new NotImplementedException("[site]");
        }
    }
}
