/*
 * Fills a rectangle in which a corner is rounded only when both edges meeting there are set in a
 * RectangleEdgeFilter, and square otherwise. FillRoundedRectangle builds one closed GraphicsPath,
 * visiting the corners clockwise from the top left, and fills it with the given brush.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ChartUtil
{
    /// <summary>
    /// 矩形的边。两条相邻的边都给出时，它们之间的角画成圆角。
    /// </summary>
    [Flags]
    public enum RectangleEdgeFilter
    {
        None = 0,
        Top = 1,
        Left = 2,
        Right = 4,
        Bottom = 8,
        All = Top | Left | Right | Bottom
    }

    public static class GraphicsExtension
    {
        /// <summary>
        /// 填充圆角矩形，只有 filter 中两条相邻边之间的角是圆角，其余为直角。
        /// </summary>
        public static void FillRoundedRectangle(this Graphics g, Brush brush, Rectangle rect, int radius, RectangleEdgeFilter filter)
        {
            // Corner diameter is twice the radius, capped by the shorter side so two arcs never
            // overlap, and at least 1. Example: radius 10 on a 30×12 rect gives min(20, 12) = 12;
            // radius 0 gives 1.
            int d = Math.Max(1, Math.Min(radius * 2, Math.Min(rect.Width, rect.Height)));
            bool top = (filter & RectangleEdgeFilter.Top) != 0, bottom = (filter & RectangleEdgeFilter.Bottom) != 0;
            bool left = (filter & RectangleEdgeFilter.Left) != 0, right = (filter & RectangleEdgeFilter.Right) != 0;
            using (GraphicsPath path = new GraphicsPath())
            {
                // A square corner still adds a zero-length line at its point, so the path passes
                // through it. Consecutive pieces of one figure are joined by straight lines, and
                // CloseFigure joins the last piece back to the first.
                if (top && left) path.AddArc(rect.Left, rect.Top, d, d, 180, 90);
                else path.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);
                if (top && right) path.AddArc(rect.Right - d, rect.Top, d, d, 270, 90);
                else path.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);
                if (bottom && right) path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
                else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
                if (bottom && left) path.AddArc(rect.Left, rect.Bottom - d, d, d, 90, 90);
                else path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);
                path.CloseFigure();
                g.FillPath(brush, path);
            }
        }
    }
}
