using System;
using System.Windows.Forms;

namespace TalmeRio
{
    // Temporary-bill settings, FormHBalance button 1 (job 61). Written by the [balance] issue;
    // declared now so every file compiles.
    public class FormCfgTmpBill : Form
    {
        // FormHBalance.cs, FormCfgKind.cs
        public static void ShowWindow()
        {
            throw new NotImplementedException("[balance]");
        }
    }
}
