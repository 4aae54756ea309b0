/*
 * One shared red-on-white message popup. The constructor stores itself in Core and builds
 * msgLabel, taking its starting text from GlobalState.cfgapp[3] when that array exists. ShowWindow
 * creates the form if needed, sets the text, and shows it at (760, 290). A click on the form or a
 * call to HideWindow hides it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormLine : Form
    {
        public static FormLine Core;
        public Label msgLabel = new Label();
        public FormLine()
        {
            InitializeComponent();
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            Controls.Add(msgLabel);
            msgLabel.Location = new Point(10, 10);
            msgLabel.Size = new Size(380, 30);
            if(GlobalState.cfgapp != null) msgLabel.Text = GlobalState.cfgapp[3];
            msgLabel.ForeColor = Color.FromArgb(255, 255, 0, 0);
            msgLabel.BackColor = Color.White;
            msgLabel.AutoSize = false;
            msgLabel.Font = new Font("微軟正黑體", 14f, FontStyle.Bold, GraphicsUnit.Point, 136);
        }

        private void FormLine_MouseClick(object sender, MouseEventArgs e)
        {
            Hide();
        }
        /// <summary>
        /// The default msg of "" clears any earlier text, including the configured one.
        /// </summary>
        public static void ShowWindow(string msg = "")
        {
            if (Core == null) Core = new FormLine();
            Core.msgLabel.Text = msg;
            Core.Show();
            Core.Location = new Point(760, 290);
            Core.BringToFront();
        }

        public static void HideWindow()
        {
            if (Core == null) return;
            Core.Hide();
        }
    }
}
