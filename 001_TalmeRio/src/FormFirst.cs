using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // First-run setup of a new community: basic data and the rounding model (job 6). Written by
    // the [start] issue; declared now so every file compiles. FormMain's constructor closes
    // GlobalState.formFirst.
    public class FormFirst : Form
    {
        public static FormFirst Core;

        // FormCfgHelp.cs: after SqliteFunc.SetNukeArp, when opened from the first-run setup.
        public void SetNuke()
        {
            throw new NotImplementedException("[start]");
        }
    }
}
