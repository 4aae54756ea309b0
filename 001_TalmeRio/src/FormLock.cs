/*
 * Shared "processing" banner shown as a child of FormMain.Core. ShowWindow and ShowWindowSec
 * create Core if needed, set the message (an empty message gets the default text), then show and
 * repaint the banner. ShowWindowSec also starts a timer that hides the banner after sec
 * milliseconds. SetMsg and HideWindow do nothing until Core exists.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormLock : Form
    {
        public static FormLock Core;
        /// <summary>
        /// Always returns true.
        /// </summary>
        public static bool ShowWindow(string msg = "")
        {
            if (Core == null) Core = new FormLock();
            Core.SetMsgForThis(msg);
            Core.Show();
            Core.BringToFront();
            Core.Refresh();
            return true;
        }
        /// <summary>
        /// sec is in milliseconds, so the default 3000 hides the banner after about three seconds.
        /// </summary>
        public static void ShowWindowSec(string msg, int sec = 3000)
        {
            if (Core == null) Core = new FormLock();
            Core.SetMsgForThis(msg);
            Core.Show();
            Core.BringToFront();
            Core.Refresh();
            Core.HideWaitSec(sec);
        }
        public static void HideWindow()
        {
            if (Core == null) return;
            Core.Hide();
            
        }
        public static void SetMsg(string msg)
        {
            if (Core == null) return;
            Core.SetMsgForThis(msg);
        }
        Timer delayTimer;
        public FormLock()
        {

            InitializeComponent();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            MdiParent = (Form)FormMain.Core;
        }
        public void SetMsgForThis(string msg = "")
        {
            if (msg == "") msg = "處理中請稍待。。。";
            txtTitle.Font = ToolUI.GetFont(48f, true);
            txtTitle.Text = msg;
            // Clearing the selection stops the read-only text from showing highlighted.
            txtTitle.Select(0, 0);
        }
        /// <summary>
        /// The previous timer is stopped first so an earlier pending hide cannot fire on top of
        /// this one.
        /// </summary>
        public void HideWaitSec(int sec = 3000)
        {
            // Configure the timer
            if (delayTimer != null) delayTimer.Stop();
            delayTimer = new System.Windows.Forms.Timer();
            delayTimer.Interval = sec;
            delayTimer.Tick += DelayTimer_Tick;
            delayTimer.Start();
        }

        /// <summary>
        /// Fires once: the timer stops itself after the first tick.
        /// </summary>
        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            Hide();
            delayTimer.Stop();
        }
    }
}
