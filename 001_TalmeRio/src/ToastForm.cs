/*
 * Shows short self-closing notification windows stacked at the bottom-right of the primary
 * screen's working area. ShowToast builds a ToastForm, whose constructor places it above every
 * toast already in the static ActiveToasts list, starts a one-second timer and then adds itself to
 * that list. When the timer ticks, CloseToast removes the toast, closes it and restacks the rest
 * from the bottom up in list order.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

namespace TalmeRio
{
    public class ToastForm :Form
    {
        private Timer timer;
        private const int ToastDuration = 1000; // Toast 顯示時間（毫秒）
        private const int ToastWidth = 200;
        private const int ToastHeight = 50;
        private const int ToastMargin = 10;

        /// <summary>
        /// Static and shared by every toast, kept in creation order; after a restack, index 0 sits
        /// lowest on screen.
        /// </summary>
        private static List<ToastForm> ActiveToasts = new List<ToastForm>(); // 用于存储所有活动Toast

        public ToastForm(string message)
        {
            // 設定 Toast 視窗的外觀
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(ToastWidth, ToastHeight);
            BackColor = Color.Black;
            ForeColor = Color.White;
            Opacity = 0.75; // 透明度
            TopMost = true;

            // 添加訊息到 Toast 視窗
            Label label = new Label
            {
                Text = message,
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                ForeColor = Color.White,
                Font = new Font("Arial", 10, FontStyle.Bold),
            };
            Controls.Add(label);

            // 位置 Toast 視窗
            PositionToast();

            // 顯示計時器
            timer = new Timer();
            timer.Interval = ToastDuration;
            // A Windows Forms timer ticks on the UI thread, so CloseToast can touch the form and
            // the shared list directly.
            timer.Tick += (s, e) => { CloseToast(); };
            timer.Start();

            // 将此 Toast 添加到活动列表
            ActiveToasts.Add(this);
        }

        private void PositionToast()
        {
            // 將 Toast 定位在螢幕右下角，根據已有的Toast數量確定垂直位置
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Right;
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Bottom;
            // Starts at the bottom slot and moves up one step of ToastHeight + ToastMargin (60)
            // per listed toast. This runs before the new toast adds itself, so with a working-area
            // bottom of 1040 and two toasts open, the new one gets y = 980 - 120 = 860.
            int yOffset = screenHeight - ToastHeight - ToastMargin;

            foreach (var toast in ActiveToasts)
            {
                // 下一个Toast显示的位置向上移动
                yOffset -= ToastHeight + ToastMargin;
            }

            Location = new Point(screenWidth - ToastWidth - ToastMargin, yOffset);
        }

        private void CloseToast()
        {
            timer.Stop();
            // Removed before restacking so the remaining toasts close the gap it leaves.
            ActiveToasts.Remove(this); // 從活動列表中移除此 Toast
            Close();
            RearrangeToasts(); // 重新排列剩余Toast的位置
        }

        private static void RearrangeToasts()
        {
            // 重新排列所有活动Toast的位置
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Right;
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Bottom;
            int yOffset = screenHeight - ToastHeight - ToastMargin;

            foreach (var toast in ActiveToasts)
            {
                toast.Location = new Point(screenWidth - ToastWidth - ToastMargin, yOffset);
                yOffset -= ToastHeight + ToastMargin;
            }
        }

        public static void ShowToast(string message)
        {
            ToastForm toast = new ToastForm(message);
            toast.Show();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ToastForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "ToastForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
    }
}
