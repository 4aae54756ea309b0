using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // The start-up form that Program.Main runs: it opens the chosen community's DB and starts
    // FormMain (jobs 1-11). Written by the [start] issue; declared now so every file compiles.
    public class FormInit : Form
    {
        // Set when the form is made; FormDbOpt, FormMain and GlobalFunc reach it through here.
        public static FormInit Core;

        // Program.cs: Application.Run(new FormInit())
        public FormInit()
        {
            throw new NotImplementedException("[start]");
        }

        // FormDbOpt.cs: after SqliteFunc.InitOpt(n), opens the DB and shows FormFirst or FormMain.
        public void RunBase()
        {
            throw new NotImplementedException("[start]");
        }

        // GlobalFunc.cs: the admin web list opens, no local community stays open.
        public void SetNoOpenDB()
        {
            throw new NotImplementedException("[start]");
        }
    }
}
