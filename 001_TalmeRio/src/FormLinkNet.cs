using System;
using System.Drawing;

namespace TalmeRio
{
    // The link-net page, G5/2: the portal's link page beside G5/0 API (index.html) and G5/1
    // DOC (doc.html), in a page of FormMain (FormMain makes it an MDI child after ShowWindow).
    // The same page window as FormWeb, with the portal's link address.
    public class FormLinkNet : FormWeb
    {
        // FormMain.cs sets its MdiParent after ShowWindow.
        public static FormLinkNet Core;

        // FormMain.cs
        public static void ShowWindow()
        {
            if (Core == null || Core.IsDisposed) Core = new FormLinkNet();
            // The r value changes from call to call so the web view does not reuse a cached copy.
            Core.url = "https://portal.example/v1/tm/link.html?r=" + DateTime.Now.ToString("yyyyMMddhhmmss");
            Core.Location = new Point(PublicVar.subFormX, PublicVar.subFormY);
            Core.Show();
            Core.BringToFront();
            Core.Navigate();
        }
    }
}
