using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // The setup wizard shown while cfgStepNo < 50 (jobs 7-11). Written by the [start] issue;
    // declared now so every file compiles.
    public class FormTaskMain : Form
    {
        // FormMain.cs creates it on first use and makes it an MDI child.
        public static FormTaskMain Core { get; set; }

        // FormMain.cs
        public void ShowWindow()
        {
            throw new NotImplementedException("[start]");
        }
    }
}
