using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // The admin site's DB list page, SiteRoot show.php (job 12). Written by the [site] issue;
    // declared now so every file compiles.
    public class FormWebAdmin : Form
    {
        // GlobalFunc.cs: SiteDbList
        public static void ShowWindow(string url)
        {
            throw new NotImplementedException("[site]");
        }
    }
}
