/*
 * Draws and fills rectangles whose corners are cut by short diagonal lines, for use as frames,
 * filled boxes and title bars, and also holds two small predicate helpers of DrawChart that
 * compare log and letter entries by chart area. The coordinate-based DrawRoundRect, FillRoundRect
 * and FillRoundTitle do the drawing, while their Rectangle overloads only convert to edge
 * coordinates, optionally inset them and supply a default corner size of 2. Each coordinate-based
 * method limits the corner size by the same rules before building its points, and places the right
 * and bottom edges one pixel beyond the given coordinates. RoundRect's methods are static and keep
 * no state between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ChartUtil
{
    /// <summary>
    /// 图表控件
    /// </summary>
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        private sealed partial class AreaAxisKey
        {
            /// <summary>
            /// Both the area name and the axis name must match. Calling Equals on v.AreaName or
            /// v.AxisName throws if that name is null, while a null field on this key simply gives
            /// false.
            /// </summary>
            public bool Matches(LogInfo v)
            {
                return v.AreaName.Equals(areaName) && v.AxisName.Equals(axisName);
            }
        }

        /// <summary>
        /// Holds an area index and its chart so a LetterInfo can be tested against that area's name
        /// at the moment of the call.
        /// </summary>
        private sealed class AreaLetterMatcher
        {
            /// <summary>
            /// Index into chart._Chart.ChartAreas, read again on each Matches call, so changing it
            /// points the matcher at another area.
            /// </summary>
            public int areaIndex;
            public DrawChart chart;
            /// <summary>
            /// ChartAreas[areaIndex] is looked up on every call, so chart must be set and areaIndex
            /// must be a valid index in its chart.
            /// </summary>
            public bool Matches(LetterInfo v)
            {
                return v.areaName.Equals(chart._Chart.ChartAreas[areaIndex].Name);
            }
        }
    }

    //绘制圆角矩形类的实现
    /// <summary>
    /// 绘制圆角矩形类的实现（矩形和小方框皆可用）
    /// </summary>
    public class RoundRect
    {
        /// <summary>
        /// Upper bound for the corner cut in pixels; larger requests are reduced to this value and
        /// negative ones are raised to 0.
        /// </summary>
        protected const int MaxRoundRadius = 3;   //圆角最大尺寸
        /// <summary>
        /// When both the width and the height fall below this value, the corner cut is forced to 1
        /// whatever was requested.
        /// </summary>
        protected const int MinBorderLength = 20; //最小边框尺寸
        /// <summary>
        /// 绘制圆角矩形的函数
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="lineColor">线条的颜色</param>
        /// <param name="nLeft">矩形左边框的X坐标</param>
        /// <param name="nTop">矩形上边框的Y坐标</param>
        /// <param name="nRight">矩形右边框的X坐标</param>
        /// <param name="nBottom">矩形下边框的Y坐标</param>
        /// <param name="round">圆角的大小</param>
        public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, int nLeft, int nTop, int nRight, int nBottom, int round)
        {
            //设置合理的圆角的大小
            if (round > MaxRoundRadius)
            {
                round = MaxRoundRadius;//圆角最大值设置
            }
            else if (round < 0)
            {
                round = 0;
            }
            // This applies only when both sides are short, so a box 10 wide and 30 tall keeps its
            // clamped size. It also turns a requested 0 into 1, so small boxes always get cut
            // corners.
            if ((Math.Abs(nRight - nLeft) < MinBorderLength) && (Math.Abs(nBottom - nTop) < MinBorderLength))
            {
                round = 1;//长宽不能太小，否则不成圆角
            }
            //绘制由直线组成的四个边角
            Point leftTopPoint = new Point(nLeft + round, nTop);
            // Worked example with nLeft=0, nTop=0, nRight=100, nBottom=50 and round=5, which is
            // clamped to 3: the top edge runs (3,0)-(98,0), the right edge sits at x=101 from y=3
            // to 47, and the bottom edge at y=51 runs (3,51)-(97,51).
            Point rightTopPoint = new Point(nRight - round + 1, nTop);
            Point leftTopPoint2 = new Point(nLeft, nTop + round);
            Point rightTopPoint2 = new Point(nRight + 1, nTop + round);
            Point leftBottomPoint2 = new Point(nLeft, nBottom - round);
            Point rightBottomPoint2 = new Point(nRight + 1, nBottom - round);
            Point leftBottomPoint = new Point(nLeft + round, nBottom + 1);
            Point rightBottomPoint = new Point(nRight - round, nBottom + 1);
            // The four straight edges are drawn first, each with a new Pen of width 1, and the
            // corner segments drawn next join their ends.
            currentGraphicObject.DrawLine(new Pen(lineColor), leftTopPoint.X, leftTopPoint.Y, rightTopPoint.X, rightTopPoint.Y);//上
            currentGraphicObject.DrawLine(new Pen(lineColor), leftBottomPoint.X, leftBottomPoint.Y, rightBottomPoint.X, rightBottomPoint.Y);//下
            currentGraphicObject.DrawLine(new Pen(lineColor), leftTopPoint2.X, leftTopPoint2.Y, leftBottomPoint2.X, leftBottomPoint2.Y);//左
            currentGraphicObject.DrawLine(new Pen(lineColor), rightTopPoint2.X, rightTopPoint2.Y, rightBottomPoint2.X, rightBottomPoint2.Y);//右

            //绘制圆角部分
            currentGraphicObject.DrawLine(new Pen(lineColor), leftTopPoint.X, leftTopPoint.Y, leftTopPoint2.X, leftTopPoint2.Y);//左上角
            // Each corner is one straight segment, not an arc, joining the end of one edge to the
            // start of the next. In the example the top-right cut runs (98,0)-(101,3).
            currentGraphicObject.DrawLine(new Pen(lineColor), rightTopPoint.X, rightTopPoint.Y, rightTopPoint2.X, rightTopPoint2.Y);//右上角
            currentGraphicObject.DrawLine(new Pen(lineColor), leftBottomPoint2.X, leftBottomPoint2.Y, leftBottomPoint.X, leftBottomPoint.Y);//左下角
            currentGraphicObject.DrawLine(new Pen(lineColor), rightBottomPoint2.X, rightBottomPoint2.Y, rightBottomPoint.X, rightBottomPoint.Y);//右下角
        }

        /// <summary>
        /// 绘制圆角矩形的函数
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="lineColor">线条的颜色</param>
        /// <param name="rect">常规矩形Rectangle结构体变量</param>
        /// <param name="round">圆角的大小</param>
        public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect, int round)
        {
            // Rectangle.Right and Bottom equal Left+Width and Top+Height, so with the extra pixel
            // added by the base method the frame covers Width+2 columns, counting both edges.
            DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top, rect.Right, rect.Bottom, round);
        }

        /// <summary>
        /// 绘制圆角矩形的函数
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="lineColor">线条的颜色</param>
        /// <param name="rect">常规矩形Rectangle结构体变量</param>
        public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect)
        {
            // Uses a corner size of 2, which still goes through the clamping and small-box rules
            // of the base method.
            DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top, rect.Right, rect.Bottom, 2);
        }

        /// <summary>
        /// 用实心圆角矩形填充指点矩形
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="fillColor">填充色</param>
        /// <param name="nLeft">圆角矩形左边框的X坐标</param>
        /// <param name="nTop">圆角矩形上边框的Y坐标</param>
        /// <param name="nRight">圆角矩形右边框的X坐标</param>
        /// <param name="nBottom">圆角矩形下边框的Y坐标</param>
        /// <param name="round">圆角的大小</param>
        public static void FillRoundRect(Graphics currentGraphicObject, Color fillColor, int nLeft, int nTop, int nRight, int nBottom, int round)
        {
            //设置合理的圆角的大小
            if (round > MaxRoundRadius)
            {
                round = MaxRoundRadius;//圆角最大值设置
            }
            else if (round < 0)
            {
                round = 0;
            }
            // The corner size is limited exactly as in DrawRoundRect, so a fill and a frame drawn
            // with equal arguments share the same corner points.
            if ((Math.Abs(nRight - nLeft) < MinBorderLength) && (Math.Abs(nBottom - nTop) < MinBorderLength))
            {
                round = 1;//长宽不能太小，否则不成圆角
            }
            //绘制由直线组成的四个边角
            Point leftTopPoint = new Point(nLeft + round, nTop);
            // The points are the same as in DrawRoundRect. The polygon visits them down the left
            // side, along the bottom and up the right side, so the diagonal corners become part of
            // the filled outline.
            Point rightTopPoint = new Point(nRight - round + 1, nTop);
            Point leftTopPoint2 = new Point(nLeft, nTop + round);
            Point rightTopPoint2 = new Point(nRight + 1, nTop + round);
            Point leftBottomPoint2 = new Point(nLeft, nBottom - round);
            Point rightBottomPoint2 = new Point(nRight + 1, nBottom - round);
            Point leftBottomPoint = new Point(nLeft + round, nBottom + 1);
            Point rightBottomPoint = new Point(nRight - round, nBottom + 1);
            //用嵌套在边框中的多边形来填充圆角矩形
            currentGraphicObject.FillPolygon(new SolidBrush(fillColor), new Point[] { leftTopPoint, leftTopPoint2, leftBottomPoint2, leftBottomPoint, rightBottomPoint, rightBottomPoint2, rightTopPoint2, rightTopPoint }); //用多边形填充
        }

        /// <summary>
        /// 用实心圆角矩形填充指点矩形的重载
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="lineColor">填充色</param>
        /// <param name="rect">矩形填充区域</param>
        ///  <param name="indentSize">内缩边距</param>
        /// <param name="round">圆角的大小</param>
        public static void FillRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect, int indentSize, int round)
        {
            // Each side is inset by indentSize, then 1 is added to right and bottom. With rect
            // (10,10,100,40) and indentSize 2, the base call receives left 12, top 12, right 109
            // and bottom 49.
            FillRoundRect(currentGraphicObject, lineColor, rect.Left + indentSize, rect.Top + indentSize, rect.Right - indentSize + 1, rect.Bottom - indentSize + 1, round);
        }

        /// <summary>
        /// 用实心圆角矩形填充指点矩形的重载
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="lineColor">填充色</param>
        /// <param name="rect">矩形填充区域</param>
        public static void FillRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect)
        {
            // With no inset, the base call receives rect.Right+1 and rect.Bottom+1 before adding
            // its own pixel, and the corner size is 2.
            FillRoundRect(currentGraphicObject, lineColor, rect, 0, 2);
        }

        /// <summary>
        /// 填充上方带圆角的标题栏
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="fillColor">填充色</param>
        /// <param name="nLeft">左边框的X坐标</param>
        /// <param name="nTop">上边框的Y坐标</param>
        /// <param name="nRight">右边框的X坐标</param>
        /// <param name="nBottom">下边框的Y坐标</param>
        /// <param name="round">圆角的大小</param>
        /// <param name="Height">标题栏高度</param>
        public static void FillRoundTitle(Graphics currentGraphicObject, Color fillColor, int nLeft, int nTop, int nRight, int nBottom, int round, int Height)
        {
            //设置合理的圆角的大小
            if (round > MaxRoundRadius)
            {
                round = MaxRoundRadius;//圆角最大值设置
            }
            else if (round < 0)
            {
                round = 0;
            }
            // nBottom is used only in this small-box test; the title's lower edge comes from
            // Height instead.
            if ((Math.Abs(nRight - nLeft) < MinBorderLength) && (Math.Abs(nBottom - nTop) < MinBorderLength))
            {
                round = 1;//长宽不能太小，否则不成圆角
            }
            Point leftTopPoint = new Point(nLeft + round, nTop);
            Point rightTopPoint = new Point(nRight - round + 1, nTop);
            Point leftTopPoint2 = new Point(nLeft, nTop + round);
            Point rightTopPoint2 = new Point(nRight + 1, nTop + round);
            // The lower corners are square, so the polygon is a hexagon whose bottom edge lies at
            // nTop+Height from nLeft to nRight+1. For example, with nTop 0, Height 20 and round 3,
            // the left side runs from (nLeft,3) to (nLeft,20). Height is used as given.
            Point leftTitleBottom = new Point(nLeft, nTop + Height);
            Point rightTitleBottom = new Point(nRight + 1, nTop + Height);
            //用多边形填充标题栏
            currentGraphicObject.FillPolygon(new SolidBrush(fillColor), new Point[] { leftTopPoint, leftTopPoint2, leftTitleBottom, rightTitleBottom, rightTopPoint2, rightTopPoint });
        }

        /// <summary>
        /// 填充上方带圆角的标题栏的重载
        /// </summary>
        /// <param name="currentGraphicObject">当前的GDI+绘图对象}</param>
        /// <param name="lineColor">填充色</param>
        /// <param name="rect">矩形填充区域</param>
        /// <param name="indentSize">内缩边距</param>
        /// <param name="round">圆角的大小</param>
        /// <param name="Height">标题栏高度</param>
        public static void FillRoundTitle(Graphics currentGraphicObject, Color lineColor, Rectangle rect, int indentSize, int round, int Height)
        {
            // The inset works as in FillRoundRect's overload, and Height is passed unchanged, so
            // it is measured from the inset top.
            FillRoundTitle(currentGraphicObject, lineColor, rect.Left + indentSize, rect.Top + indentSize, rect.Right - indentSize + 1, rect.Bottom - indentSize + 1, round, Height);
        }

    }
}
