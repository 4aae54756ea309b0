using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // Basic data settings, G4/0 (job 104). Written by the [meeting-settings] issue; declared now
    // so every file compiles. FormMain makes it an MDI child; HtmlCall reaches it through
    // GlobalState.formCfgBase.
    public class FormCfgBase : Form
    {
        // FormMain.cs
        public void ShowWindow(bool isFirst)
        {
            throw new NotImplementedException("[meeting-settings]");
        }

        // HtmlCall.cs: FormCfgBaseShow(idx)
        public void ShowPanel(int idx)
        {
            throw new NotImplementedException("[meeting-settings]");
        }
    }
}
