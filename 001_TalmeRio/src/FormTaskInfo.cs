using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// The setup wizard's info panel (GlobalState.formTaskInfo): the step being entered, its
    /// progress ("已完成 《 n/max 》", SqliteFunc.GetTaskInfo11-13) and the last message. FormTaskMain
    /// holds it as a child panel at PublicVar.taskInfoX/Y.
    /// </summary>
    public class FormTaskInfo : Form
    {
        private Label lbTitle;
        private Label lbInfo;
        private Label lbMsg;

        public FormTaskInfo()
        {
            GlobalState.formTaskInfo = this;
            SuspendLayout();
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(255, 39, 110, 130);
            BackgroundImage = Properties.Resources.task_backc1;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(220, 180);

            lbTitle = MakeLabel(new Point(8, 8), new Size(204, 34), 15, FontStyle.Bold, Color.White);
            lbInfo = MakeLabel(new Point(8, 50), new Size(204, 40), 13, FontStyle.Bold, Color.FromArgb(255, 255, 236, 160));
            lbMsg = MakeLabel(new Point(8, 96), new Size(204, 76), 11, FontStyle.Regular, Color.White);
            ResumeLayout(false);
        }

        private Label MakeLabel(Point p, Size s, float size, FontStyle style, Color fc)
        {
            Label lb = new Label();
            lb.AutoSize = false;
            lb.BackColor = Color.Transparent;
            lb.ForeColor = fc;
            lb.Font = ToolFont.GetFont(size, style);
            lb.Location = p;
            lb.Size = s;
            Controls.Add(lb);
            return lb;
        }

        /// <summary>The step's name and progress text.</summary>
        public void SetInfo(string title, string info)
        {
            lbTitle.Text = title ?? "";
            lbInfo.Text = info ?? "";
        }

        /// <summary>The last message (a save, a check that failed).</summary>
        public void SetMsg(string msg)
        {
            lbMsg.Text = msg ?? "";
        }

        public string GetInfo()
        {
            return lbInfo.Text;
        }

        public string GetMsg()
        {
            return lbMsg.Text;
        }
    }
}
