/*
 * Shared loading banner, created lazily, with static show and hide helpers. ShowWindow calls
 * Refresh after Show so the banner repaints at once. HideWindow does nothing until the banner has
 * been created.
 */
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormLoading : Form
    {
        public static FormLoading Core;
        public static void ShowWindow()
        {
            if (Core == null) Core = new FormLoading();
                Core.Show();
                Core.BringToFront();
            Core.Refresh();
        }
        public static void HideWindow()
        {
            if (Core == null) return;
            Core.Hide();
        }
        public FormLoading()
        {
            InitializeComponent();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
        }
    }
}
