/*
 * Grey full-width mask, a child of FormMain.Core, that covers the screen below y = 140 while a
 * target form is open. ShowWindow records the target, places the mask and sets isLocking. Clicking
 * the mask brings the target back to the front. IsMasking reports the lock and also raises the
 * target again. HideWindow hides the mask and clears isLocking.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormMask : Form
    {
        public static FormMask Core;
        Form formLock;
        public bool isLocking = false;
        public FormMask()
        {
            InitializeComponent();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            MdiParent = (Form)FormMain.Core;
            Click += FormMask_Click;
            Core = this;
            // Replaces the back colour set in the designer.
            BackColor = Color.FromArgb(255, 202, 201, 201);
        }
        public void ShowTargetForm()
        {
            if (formLock == null) return;
            formLock.Show();
            formLock.BringToFront();
        }

        private void FormMask_Click(object sender, EventArgs e)
        {
            ShowTargetForm();
        }

        /// <summary>
        /// Has a side effect: when the lock is active, it also brings the target form to the front.
        /// </summary>
        public static bool IsMasking()
        {
            if (Core == null) return false;
            if (!Core.isLocking) return false;
            Core.ShowTargetForm();
            return true;
        }
        public void SetForm(Form f)
        {
            formLock = f;
        }
        public static bool ShowWindow(Form f)
        {
            if (Core == null) Core = new FormMask();

            // The parent is set again on every call, not only when the mask is created.
            Core.MdiParent = (Form)FormMain.Core;

            Core.SetForm(f);

            Core.Show();
            Core.Location = new Point(0, 140);
            Core.BringToFront();
            Core.Refresh();
            Core.isLocking = true;
            return true;
        }
        public static void HideWindow()
        {
            if (Core == null) return;
            Core.Hide();
            Core.isLocking = false;
        }
    }
}
