/*
 * Clips a panel to a rounded rectangle: each paint builds a path of four 14-pixel corner arcs and
 * assigns it as the control's Region.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TalmeRio
{
    class RoundPanel : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            GraphicsPath p = new GraphicsPath();
            int x = 0;
            int y = 0;
            int width = Width;
            int height = Height;
            int arc_wh = 14;

            Graphics g = CreateGraphics();

            // The arcs run clockwise from top-left (180°) through top-right and bottom-right to
            // bottom-left, and CloseAllFigures joins them with straight edges.
            p.AddArc(x, y, arc_wh, arc_wh, 180F, 90F);
            p.AddArc(width - arc_wh, y, arc_wh, arc_wh, 270F, 90F);
            p.AddArc(width - arc_wh, height - arc_wh, arc_wh, arc_wh, 0F, 90F);
            p.AddArc(x, height - arc_wh, arc_wh, arc_wh, 90F, 90F);
            p.CloseAllFigures();
            Region = new Region(p);

        }
    }
}
