using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // The convenience-store (7-11) operations window: make bills, import the payment list and the
    // bank statement (jobs 128-130). Written by the [store] issue; declared now so every file
    // compiles.
    public class Form711Func : Form
    {
        // Form711.cs, FormInComeMain.cs
        public static void ShowWindow()
        {
            throw new NotImplementedException("[store]");
        }
    }
}
