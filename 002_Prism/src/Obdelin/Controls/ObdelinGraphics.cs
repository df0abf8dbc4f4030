/*
 * Builds a rounded-rectangle outline by adding four corner arcs clockwise from the upper left,
 * each fitted in a depth-by-depth square, so each corner's radius is depth / 2.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Obdelin.Controls
{
    class ObdelinGraphics
    {
        public static GraphicsPath GetRoundPath(Rectangle r, int depth)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(r.X, r.Y, depth, depth, 180, 90);        // Upper left corner
            gp.AddArc(r.X + r.Width - depth, r.Y, depth, depth, 270, 90); // Upper right corner
            gp.AddArc(r.X + r.Width - depth, r.Y + r.Height - depth, depth, depth, 0, 90); // Buttom right 
            gp.AddArc(r.X, r.Y + r.Height - depth, depth, depth, 90, 90); // Bottom left 
            // GraphicsPath joins consecutive arcs with straight edges, and this segment runs up
            // the left side to the first arc's starting point at r.Y + depth / 2.
            gp.AddLine(r.X, r.Y + r.Height - depth, r.X, r.Y + depth / 2); // Left line

            return gp;
        }
    }
}
