/*
 * A WPF control that hosts a WinForms DrawChart inside a WindowsFormsHost and passes most of its
 * public calls straight through to that chart. Each constructor builds the DrawChart, wires the
 * click handlers it wants, and builds a context menu through SetMenu. It then calls Init, which
 * parses an embedded XML style document, has the chart build itself from it, and fills every
 * series with random demo data through InitData. SetDataNoGap and SetDataGap turn a DataTable into
 * parallel x, y1, y2, size and image lists. They then pick SetData or SetPoinsData by the table's
 * column count. Click, double-click and menu actions come back out as this control's events, and
 * Dispose releases the chart and the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Data;
using Util;
using ChartUtil;

namespace WpfControls
{
    /// <summary>
    /// 图表
    /// </summary>
    public class Chart : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// 图表
        /// </summary>
        private DrawChart myChart;
        /// <summary>
        /// WinForm窗体
        /// </summary>
        private WindowsFormsHost Wf;
        /// <summary>
        /// 获取选中区域名称
        /// </summary>
        public string SelectAreaName { get { return myChart.SelectAreaName; } }
        /// <summary>
        /// 获取选中坐轴名称
        /// </summary>
        public string SelectAxisName { get { return myChart.SelectAxisName; } }

        #region 事件

        #region 单击
        /// <summary>
        /// Raised by Chart_MouseClick with the DrawChart's own sender and WinForms mouse arguments,
        /// not with this control as sender. It fires only if the constructor subscribed to
        /// ChartMouseClick: the default constructor does, the string constructor only for "zb", and
        /// the width/height constructor never does.
        /// </summary>
        public event System.Windows.Forms.MouseEventHandler MouseClick;
        #endregion

        #region 双击
        /// <summary>
        /// 双击
        /// </summary>
        public event EventHandler DoubleMouseClick;
        #endregion

        #region 缩放后翻页

        #region 上一页
        /// <summary>
        /// 上一页
        /// </summary>
        public event EventHandler ChartPre;
        #endregion

        #region 下一页
        /// <summary>
        /// 下一页
        /// </summary>
        public event EventHandler ChartNext;
        #endregion

        #region 最后一页
        /// <summary>
        /// 最后一页
        /// </summary>
        public event EventHandler ChartLast;
        #endregion

        #region 退出
        /// <summary>
        /// Raised by the "退出" context-menu item. SetMenu adds that item only when its argument is
        /// not blank, so a chart built by the default or width/height constructor never raises this
        /// event.
        /// </summary>
        public event EventHandler ChartExit;
        #endregion
        #endregion
        #endregion

        #region 构造函数

        #region 默认

        /// <summary>
        /// 默认
        /// </summary>
        public Chart()
        {
            // The host is created first so the constructor can copy this control's size onto it
            // before anything else exists.
            Wf = new WindowsFormsHost();
            // Inside a constructor Width and Height still hold the FrameworkElement defaults (NaN,
            // meaning automatic), so the host is not given a fixed size here and follows the
            // layout slot this control receives.
            Wf.Width = this.Width;
            Wf.Height = this.Height;
            // The chart is created and cleared before any handler or menu is attached, so SetMenu
            // and Init always work on an empty DrawChart.
            myChart = new DrawChart();
            myChart.clear();
            //弹出信息框
            myChart.ChartMouseClick += new System.Windows.Forms.MouseEventHandler(Chart_MouseClick);
            //放大后翻页
            myChart.ChartMouseDoubleClick += new EventHandler(Chart_DoubleMouseClick);
            // SetMenu with its default empty argument builds a menu holding only the "图片另存为..."
            // save item; no paging or exit items are added.
            SetMenu();

            // Init has to run after the handlers and menu are set and before the chart is placed
            // in the host. It parses the style XML, builds the chart from it and loads demo data
            // into every series.
            Init();

            // The WinForms chart becomes the host's child and the host becomes this control's
            // content; until these two lines run, nothing is displayed.
            Wf.Child = myChart;
            this.Content = Wf;
        }
        #endregion

        #region 是否能够翻页
        /// <summary>
        /// 是否能够翻页
        /// </summary>
        /// <param name="Jx"></param>
        public Chart(string Jx)
        {
            // Same build sequence as the default constructor, except that Jx decides both whether
            // click forwarding is wired and which menu items exist. Jx must not be null, because
            // ToLower is called on it directly.
            Wf = new WindowsFormsHost();
            Wf.Width = this.Width;
            Wf.Height = this.Height;
            myChart = new DrawChart();
            myChart.clear();
            // The "zb" comparison is case-insensitive but not trimmed. "ZB" takes this branch,
            // while " zb" does not and falls through to SetMenu(" zb"), which adds the paging and
            // exit items.
            if (Jx.ToLower() == "zb")
            {
                //弹出信息框
                myChart.ChartMouseClick += new System.Windows.Forms.MouseEventHandler(Chart_MouseClick);
            }
            //放大后翻页
            myChart.ChartMouseDoubleClick += new EventHandler(Chart_DoubleMouseClick);
            //设置缩放菜单
            if (Jx.ToLower() == "zb")
            {
                // For "zb" the menu is the plain save-only menu, even though click forwarding is
                // active for this mode.
                SetMenu();
            }
            else
            {
                // For every other Jx the value goes to SetMenu. "double" (any case) gives save
                // plus exit, a blank string gives save only, and any other text gives previous,
                // next, last, save and exit. The double-click handler is wired in all of these
                // cases.
                SetMenu(Jx);
            }

            // Runs once the menu exists, so a menu chosen from Jx is already attached when the
            // chart is built from XML.
            Init();

            Wf.Child = myChart;
            this.Content = Wf;
        }
        #endregion

        #region 有长宽
        /// <summary>
        /// 有长宽
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public Chart(double width, double height)
        {
            // This constructor wires no click or double-click handler. MouseClick and
            // DoubleMouseClick are therefore never raised for a chart built this way.
            myChart = new DrawChart();
            // The sizes are cast to int, which truncates toward zero. For example, 300.7 by 200.2
            // becomes a 300 by 200 chart, set on the WinForms chart rather than on the host.
            myChart.Width = (int)width;
            myChart.Height = (int)height;
            myChart.clear();

            //设置缩放菜单
            SetMenu();

            // Init runs before the host exists in this constructor. That works because Init only
            // touches myChart, not Wf.
            Init();

            // The host is created only here, after the chart is fully built, and is given no
            // explicit size of its own.
            Wf = new WindowsFormsHost();
            Wf.Child = myChart;
            this.Content = Wf;
        }

        #endregion

        #endregion

        #region 初始化数据
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void Init()
        {
            #region XML
            // The style document uses single-quoted attributes so it can sit inside a verbatim
            // string without escaping. It describes one area named Area1 with AxisX, AxisX2, AxisY
            // and AxisY2. AxisY is fixed to 0..200 with an interval of 50, and only AxisX is
            // zoomable. It also holds one FastLine series named Series1 in Area1 with DateTime x
            // values, tooltip settings, two disabled custom lines, one disabled image and docked
            // text entries. Because FastLine is not in InitData's bar-type list, Series1 receives
            // the 1000-point line data.
            string xml = @"<?xml version='1.0' encoding='utf-8'?>
<Chart Note='图表'>

  <Chart.Style Note='样式'>
    <Setter Property='BorderlineDashStyle' Value='Solid' Note='图标边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]'/>
    <Setter Property='BorderWidth' Value='1' Note='边框宽度'/>
    <Setter Property='BorderColor' Value='0,250,250,250' Note='边框颜色'/>
    <Setter Property='BackColor' Value='76,76,76' Note='背景颜色'/>
    <Setter Property='BackGradientStyle' Value='TopBottom' Note='背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用; HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]'/>
    <Setter Property='BackSecondaryColor' Value='46,46,46' Note='背景辅助颜色'/>
  </Chart.Style>

  <Chart.BorderSkin Note='边框样式'>
    <Setter Property='SkinStyle' Value='Emboss' Note='边框外观样式[None:不使用;Emboss:浮雕;Raised:凸起;Sunken:凹陷;FrameThin1:圆角1;FrameTitle1:圆角2]'/>
    <Setter Property='PageColor' Value='Transparent' Note='页面背景颜色'/>
  </Chart.BorderSkin>

  <Chart.Title Enabled='false' Note='标题'>
    <Setter Property='Text' Value='XML线形Demo' Note='标题文字'/>
    <Setter Property='Docking' Value='Top' Note='停靠位置[Top;Bttom;Left;Right]'/>
    <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色'/>
    <Setter Property='TextOrientation' Value='Horizontal' Note='文本方向[Horizontal:水平;Rotated90:文本旋转:90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]'/>

    <Font Note='标题文字样式'>
      <Setter Property='Name' Value='黑体' Note='字体'/>
      <Setter Property='Size' Value='12' Note='字体大小'/>
      <Setter Property='Blod' Value='false' Note='是否采用粗体'/>
    </Font>
    
  </Chart.Title>

  <Chart.ChartArea Note='区域集合' Menu='Add' AddType='ChartArea'>

    <ChartArea Note='区域1' ItemName='Item1' Menu='Delete'>

      <CahwtArea.Attribute Note='属性'>
        <Setter Property='Name' Value='Area1' Note='名称'/>
        <Setter Property='AlignWithChartArea' Value='Area1' Note='该区域要对齐的区域名称'/>
        <Setter Property='BorderDashStyle' Value='Solid' Note='图标边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]'/>
        <Setter Property='BorderWidth' Value='1' Note='边框宽度'/>
        <Setter Property='BorderColor' Value='118,118,118' Note='边框颜色'/>
        <Setter Property='BackColor' Value='64,64,64' Note='背景颜色'/>
        <Setter Property='BackGradientStyle' Value='TopBottom' Note='背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用;HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]'/>
        <Setter Property='BackSecondaryColor' Value='46,46,46' Note='背景辅助颜色'/>
      </CahwtArea.Attribute>

      <ChartArea.Position Note='位置'>
        <Setter Property='X' Value='4' Note='原点X(%)'/>
        <Setter Property='Y' Value='2' Note='原点Y(%)'/>
        <Setter Property='Width' Value='92' Note='宽度(%)'/>
        <Setter Property='Height' Value='95' Note='高度(%)'/>
      </ChartArea.Position>

      <ChartArea.Axis Note='坐标轴'>

        <Axis Name='AxisX' Enabled='True' Note='AxisX' ItemName='Item1'>

          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色'/>
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            <Setter Property='LineWidth' Value='1' Note='线宽'/>
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]'/>
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标'/>
            <Setter Property='LogarithmBase' Value='10' Note='对数基数'/>
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线'/>
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色'/>
            <Setter Property='Minimum' Value='' Note='最小值'/>
            <Setter Property='Maximum' Value='' Note='最大值'/>
            <Setter Property='Interval' Value='' Note='间隔值'/>

          </Axis.Attribute>

          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容'/>
            <Setter Property='TitleForeColor' Value='100,100,100' Note='坐标轴文字颜色'/>
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]'/>

            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体'/>
              <Setter Property='Size' Value='16' Note='字体大小'/>
              <Setter Property='Blod' Value='True' Note='是否采用粗体'/>
            </TitleFont>
          </Axis.Title>

          <Axis.Grid Note='网格线'>

            <Grid Name='MajorGrid' Enabled='True' Note='主要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

            <Grid Name='MinorGrid' Enabled='False' Note='次要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>

              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

          </Axis.Grid>

          <Axis.LabelStyle Enabled='True' Note='标签'>

            <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色'/>

            <Setter Property='Angle' Value='0' Note='绘制字体所用角度'/>

            <Setter Property='Format' Value='MM月dd日 ' Note='文字格式'/>

            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标'/>
            <Font Note='字体'>

              <Setter Property='Name' Value='黑体' Note='字体'/>

              <Setter Property='Size' Value='6' Note='字体大小'/>

              <Setter Property='Blod' Value='False' Note='是否采用粗体'/>
            </Font>

          </Axis.LabelStyle>

          <Axis.TickMark Note='刻度线属性'>


            <TickMark Name='MajorTickMark' Enabled='True' Note='主要刻度线属性'>

              <Setter Property='Size' Value='0' Note='相对长度'/>

              <Setter Property='LineColor' Value='200,200,200' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>


            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性'>

              <Setter Property='Size' Value='5' Note='相对长度'/>

              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>

          </Axis.TickMark>

          <Axis.ScaleView Note='视图'>

            <Setter Property='Zoomable' Value='true' Note='是否启用了缩放用户界面'/>

            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸'/>

            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸'/>
          </Axis.ScaleView>

        </Axis>

        <Axis Name='AxisX2' Enabled='True' Note='AxisX2' ItemName='Item2'>

          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色[255,255,255,255]'/>
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            <Setter Property='LineWidth' Value='1' Note='线宽'/>
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]'/>
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标'/>
            <Setter Property='LogarithmBase' Value='10' Note='对数基数'/>
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线'/>
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色'/>
            <Setter Property='Minimum' Value='' Note='最小值'/>
            <Setter Property='Maximum' Value='' Note='最大值'/>
            <Setter Property='Interval' Value='' Note='间隔值'/>
          </Axis.Attribute>

          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容'/>
            <Setter Property='TitleForeColor' Value='100,100,100' Note='坐标轴文字颜色'/>
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]'/>

            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体'/>
              <Setter Property='Size' Value='16' Note='字体大小'/>
              <Setter Property='Blod' Value='True' Note='是否采用粗体'/>
            </TitleFont>
          </Axis.Title>

          <Axis.Grid Note='网格线'>

            <Grid Name='MajorGrid' Enabled='False' Note='主要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

            <Grid Name='MinorGrid' Enabled='False' Note='次要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>

              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

          </Axis.Grid>


          <Axis.LabelStyle Enabled='False' Note='标签'>

            <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色'/>

            <Setter Property='Angle' Value='0' Note='绘制字体所用角度'/>

            <Setter Property='Format' Value='MM月dd日 HH时' Note='文字格式'/>

            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标'/>
            <Font Note='字体'>

              <Setter Property='Name' Value='黑体' Note='字体'/>

              <Setter Property='Size' Value='6' Note='字体大小'/>

              <Setter Property='Blod' Value='False' Note='是否采用粗体'/>
            </Font>

          </Axis.LabelStyle>


          <Axis.TickMark Note='刻度线属性'>


            <TickMark Name='MajorTickMark' Enabled='False' Note='主要刻度线属性'>

              <Setter Property='Size' Value='0' Note='相对长度'/>

              <Setter Property='LineColor' Value='200,200,200' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>


            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性'>

              <Setter Property='Size' Value='5' Note='相对长度'/>

              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>

          </Axis.TickMark>


          <Axis.ScaleView Note='视图'>

            <Setter Property='Zoomable' Value='False' Note='是否启用了缩放用户界面'/>

            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸'/>

            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸'/>
          </Axis.ScaleView>

        </Axis>

        <Axis Name='AxisY' Enabled='True' Note='AxisY' ItemName='Item3'>

          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色'/>
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            <Setter Property='LineWidth' Value='1' Note='线宽'/>
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]'/>
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标'/>
            <Setter Property='LogarithmBase' Value='10' Note='对数基数'/>
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线'/>
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色'/>
            <Setter Property='Minimum' Value='0' Note='最小值'/>
            <Setter Property='Maximum' Value='200' Note='最大值'/>
            <Setter Property='Interval' Value='50' Note='间隔值'/>
          </Axis.Attribute>

          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容'/>
            <Setter Property='TitleForeColor' Value='100,100,100' Note='坐标轴文字颜色'/>
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]'/>

            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体'/>
              <Setter Property='Size' Value='16' Note='字体大小'/>
              <Setter Property='Blod' Value='True' Note='是否采用粗体'/>
            </TitleFont>
          </Axis.Title>

          <Axis.Grid Note='网格线'>

            <Grid Name='MajorGrid' Enabled='True' Note='主要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

            <Grid Name='MinorGrid' Enabled='False' Note='次要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>

              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

          </Axis.Grid>


          <Axis.LabelStyle Enabled='True' Note='标签'>

            <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色'/>

            <Setter Property='Angle' Value='0' Note='绘制字体所用角度'/>

            <Setter Property='Format' Value='' Note='文字格式'/>

            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标'/>
            <Font Note='字体'>

              <Setter Property='Name' Value='黑体' Note='字体'/>

              <Setter Property='Size' Value='6' Note='字体大小'/>

              <Setter Property='Blod' Value='False' Note='是否采用粗体'/>
            </Font>

          </Axis.LabelStyle>


          <Axis.TickMark Note='刻度线属性'>


            <TickMark Name='MajorTickMark' Enabled='True' Note='主要刻度线属性'>

              <Setter Property='Size' Value='0' Note='相对长度'/>

              <Setter Property='LineColor' Value='200,200,200' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>


            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性'>

              <Setter Property='Size' Value='5' Note='相对长度'/>

              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>

          </Axis.TickMark>


          <Axis.ScaleView Note='视图'>

            <Setter Property='Zoomable' Value='false' Note='是否启用了缩放用户界面'/>

            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸'/>

            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸'/>
          </Axis.ScaleView>

        </Axis>

        <Axis Name='AxisY2' Enabled='True' Note='AxisY2' ItemName='Item4'>

          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色'/>
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            <Setter Property='LineWidth' Value='1' Note='线宽'/>
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]'/>
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标'/>
            <Setter Property='LogarithmBase' Value='10' Note='对数基数'/>
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线'/>
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色'/>
            <Setter Property='Minimum' Value='' Note='最小值'/>
            <Setter Property='Maximum' Value='' Note='最大值'/>
            <Setter Property='Interval' Value='' Note='间隔值'/>
          </Axis.Attribute>

          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容'/>
            <Setter Property='TitleForeColor' Value='100,100,100' Note='坐标轴文字颜色'/>
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]'/>

            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体'/>
              <Setter Property='Size' Value='16' Note='字体大小'/>
              <Setter Property='Blod' Value='True' Note='是否采用粗体'/>
            </TitleFont>
          </Axis.Title>

          <Axis.Grid Note='网格线'>

            <Grid Name='MajorGrid' Enabled='False' Note='主要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

            <Grid Name='MinorGrid' Enabled='False' Note='次要网格线'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

              <Setter Property='LineWidth' Value='1' Note='线宽度'/>

              <Setter Property='LineColor' Value='64,64,64' Note='线颜色'/>
            </Grid>

          </Axis.Grid>


          <Axis.LabelStyle Enabled='False' Note='标签'>

            <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色'/>

            <Setter Property='Angle' Value='0' Note='绘制字体所用角度'/>

            <Setter Property='Format' Value='MM月dd日 HH时' Note='文字格式'/>

            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标'/>
            <Font Note='字体'>

              <Setter Property='Name' Value='黑体' Note='字体'/>

              <Setter Property='Size' Value='6' Note='字体大小'/>

              <Setter Property='Blod' Value='False' Note='是否采用粗体'/>
            </Font>

          </Axis.LabelStyle>


          <Axis.TickMark Note='刻度线属性'>


            <TickMark Name='MajorTickMark' Enabled='False' Note='主要刻度线属性'>

              <Setter Property='Size' Value='0' Note='相对长度'/>

              <Setter Property='LineColor' Value='200,200,200' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>


            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性'>

              <Setter Property='Size' Value='5' Note='相对长度'/>

              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色'/>

              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]'/>

              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>
            </TickMark>

          </Axis.TickMark>


          <Axis.ScaleView Note='视图'>

            <Setter Property='Zoomable' Value='false' Note='是否启用了缩放用户界面'/>

            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸'/>

            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸'/>
          </Axis.ScaleView>

        </Axis>

      </ChartArea.Axis>

      <ChartArea.Area3DStyle Enabled='False' Note='三维效果'>

      </ChartArea.Area3DStyle>

      <ChartArea.Cursor Note='光标'>

        <Cursor Name='CursorX' Note='x轴方向光标' ItemName='Item1'>

          <Setter Property='AxisType' Value='Primary' Note='光标附加到的轴的类型[Primary:主轴;Secondary:辅助轴]'/>

          <Setter Property='IsUserEnabled' Value='False' Note='标志启用或禁用光标用户界面'/>

          <Setter Property='LineColor' Value='100,100,100' Note='光标线条颜色'/>

          <Setter Property='LineWidth' Value='1' Note='光标的线条宽度'/>

          <Setter Property='LineDashStyle' Value='Solid' Note='光标线条的样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

          <Setter Property='IsUserSelectionEnabled' Value='True' Note='启用或禁用范围选择用户界面'/>

          <Setter Property='SelectionColor' Value='100,0,0,0' Note='突出显示某一范围数据的半透明颜色'/>

          <Setter Property='IntervalType' Value='Hours' Note='轴的光标和所选范围的间隔类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

          <Setter Property='Interval' Value='1' Note='光标间隔'/>

          <Setter Property='IntervalOffset' Value='1' Note='光标和所选范围的间隔偏移量类型'/>

          <Setter Property='IntervalOffsetType' Value='Hours' Note='光标和所选范围的间隔偏移量类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>
        </Cursor>

        <Cursor Name='CursorY' Note='y轴方向光标' ItemName='Item2'>

          <Setter Property='AxisType' Value='Primary' Note='光标附加到的轴的类型[Primary:主轴;Secondary:辅助轴]'/>

          <Setter Property='IsUserEnabled' Value='False' Note='标志启用或禁用光标用户界面'/>

          <Setter Property='LineColor' Value='100,100,100' Note='光标线条颜色'/>

          <Setter Property='LineWidth' Value='1' Note='光标的线条宽度'/>

          <Setter Property='LineDashStyle' Value='Solid' Note='光标线条的样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]'/>

          <Setter Property='IsUserSelectionEnabled' Value='False' Note='启用或禁用范围选择用户界面'/>

          <Setter Property='SelectionColor' Value='100,0,0,0' Note='突出显示某一范围数据的半透明颜色'/>

          <Setter Property='IntervalType' Value='Hours' Note='轴的光标和所选范围的间隔类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>

          <Setter Property='Interval' Value='1' Note='光标间隔'/>

          <Setter Property='IntervalOffset' Value='1' Note='光标和所选范围的间隔偏移量类型'/>

          <Setter Property='IntervalOffsetType' Value='Hours' Note='光标和所选范围的间隔偏移量类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]'/>
        </Cursor>

      </ChartArea.Cursor>

    </ChartArea>

  </Chart.ChartArea>

  <Chart.Series Note='序列集合' Menu='Add' AddType='Series'>

    <Series Note='序列1' ItemName='Item1' Menu='Delete'>

      <Series.Attribute Note='属性'>

        <Setter Property='Name' Value='Series1' Note='名称'/>

        <Setter Property='ChartArea' Value='Area1' Note='所在区域名称'/>

        <Setter Property='Legend' Value='Default' Note='所在图例名称'/>

        <Setter Property='ChartType' Value='FastLine' Note='序列类型[Line:折线图;Spline:平滑线;StepLine:阶梯线;FastLine:快速扫描线;Column:柱子;Area:面积图;Point:散点;RangeColumn:范围柱]'/>

        <Setter Property='BorderWidth' Value='2' Note='数据点边框宽度'/>

        <Setter Property='BorderColor' Value='0,110,152' Note='数据点边框颜色'/>

        <Setter Property='Color' Value='0,110,152' Note='数据点颜色'/>

        <Setter Property='BackGradientStyle' Value='TopBottom' Note='数据点背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用;HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]'/>

        <Setter Property='BackSecondaryColor' Value='100,100,100' Note='辅助背景颜色'/>

        <Setter Property='ShadowColor' Value='10,10,10' Note='数据点阴影颜色'/>

        <Setter Property='ShadowOffset' Value='2' Note='数据点阴影偏离量'/>

        <Setter Property='IsValueShownAsLabel' Value='False' Note='是否使用标签显示数据点值'/>

        <Setter Property='XValueType' Value='DateTime' Note='x轴数据类型[Double;Single;Int32;String;DateTime]'/>
      </Series.Attribute>

      <Series.Custom Note='自定义'>

        <Setter Property='DrawingStyle' Value='Cylinder' Note='数据点绘制方式，一般为柱子和范围柱时添加[Default:默认;Emboss:修饰边框;Cylinder:圆柱]'/>

        <Setter Property='PointWidth' Value='2' Note='柱子和范围柱宽度占柱子可分配宽度的百分比'/>
      </Series.Custom>

      <Series.Marker Enabled='False' Note='标记'>

        <Setter Property='MarkerStyle' Value='Circle' Note='标记样式[Square:正方形标记;Circle:圆形标记;Diamond:菱形标记;Triangle:三角形标记;Cross:十字形标记;Star4:五角星形标记;Star6:六角星形;Star10:十角星形标记]'/>

        <Setter Property='MarkerSize' Value='2' Note='标记大小'/>

        <Setter Property='MarkerColor' Value='100,100,100' Note='标记填充颜色'/>

        <Setter Property='MarkerBorderColor' Value='100,100,100' Note='标记边框颜色'/>

        <Setter Property='MarkerBorderWidth' Value='2' Note='标记边框宽度'/>
      </Series.Marker>

    </Series>

  </Chart.Series>

  <Chart.ToopTip Note='提示信息'>

    <Setter Property='TipWidth' Value='150' Note='宽度'/>

    <Setter Property='TipBackColor' Value='150,0,0,0' Note='背景颜色'/>

    <Setter Property='xFontName' Value='黑体' Note='x值字体名称'/>

    <Setter Property='xFontSize' Value='8' Note='x值字体大小'/>

    <Setter Property='xFontColor' Value='255,200,10' Note='x值字体颜色'/>

    <Setter Property='xFontBold' Value='False' Note='x值字体是否粗体'/>

    <Setter Property='xFontFormat' Value='MM月dd日 HH时mm分' Note='x值格式化字符串'/>

    <Setter Property='hLineColor' Value='255,255,255' Note='横线颜色'/>

    <Setter Property='hLineWidth' Value='1' Note='横线宽度'/>

    <Setter Property='yFontName' Value='黑体' Note='y值字体名称'/>

    <Setter Property='yFontSize' Value='10' Note='y值字体大小'/>

    <Setter Property='yFontColor' Value='255,255,255' Note='y值字体颜色'/>

    <Setter Property='yFontBold' Value='False' Note='y值字体是否粗体'/>

  </Chart.ToopTip>

  <Chart.Custom Note='自定义'>

    <Lines Note='线集合' Menu='Add' AddType='Line'>

      <Line Enabled='false' Note='线1' ItemName='Item1' Menu='Delete'>

        <Setter Property='Direct' Value='h' Note='方向[h:横线;v:竖线]'/>

        <Setter Property='areaName' Value='Area1' Note='所在区域名称'/>

        <Setter Property='X' Value='2011-11-22' Note='X位置'/>

        <Setter Property='Y' Value='100' Note='Y位置'/>

        <Setter Property='IsAb' Value='False' Note='是否绝对坐标值'/>

        <Setter Property='style' Value='DotLine' Note='线类型[Line:实线;DotLine:虚线;DashLine:虚线段]'/>

        <Setter Property='width' Value='1' Note='线宽度'/>

        <Setter Property='color' Value='255,100,0' Note='线颜色'/>
      </Line>

      <Line Enabled='false' Note='线2' ItemName='Item2' Menu='Delete'>

        <Setter Property='Direct' Value='v' Note='方向[h:横线;v:竖线]'/>

        <Setter Property='areaName' Value='Area1' Note='所在区域名称'/>

        <Setter Property='X' Value='2011-11-22' Note='X位置'/>
        
        <Setter Property='Y' Value='100' Note='Y位置'/>

        <Setter Property='IsAb' Value='False' Note='是否绝对坐标值'/>

        <Setter Property='style' Value='DotLine' Note='线类型[Line:实线;DotLine:虚线;DashLine:虚线段]'/>

        <Setter Property='width' Value='1' Note='线宽度'/>

        <Setter Property='color' Value='255,100,0' Note='线颜色'/>

      </Line>

    </Lines>


    <Images Note='图片集合' Menu='Add' AddType='Image'>

      <Image Enabled='false' Note='图片1' ItemName='Item1' Menu='Delete'>

        <Setter Property='name' Value='Area1' Note='所在区域名称'/>

        <Setter Property='X' Value='2011-11-22' Note='x值'/>

        <Setter Property='Y' Value='100' Note='y值'/>

        <Setter Property='IsAb' Value='False' Note='是否绝对坐标值'/>

        <Setter Property='path' Value='..\..\Images\over_8.png' Note='图片路径'/>
      </Image>

    </Images>


    <Letters Note='停靠多彩文字'>
      
      <Letter Docking='Top' Note='上面' ItemName='Item1' Menu='Add' AddType='String'>
      </Letter>
      
      <Letter Docking='Bttom' Note='下面' ItemName='Item2' Menu='Add' AddType='String'>
      </Letter>

      <Letter Docking='Left' Note='左侧' ItemName='Item3' Menu='Add' AddType='String'>
        
      </Letter>
      
      <Letter Docking='Right' Note='右侧' ItemName='Item4' Menu='Add' AddType='String'>
        
        <String Note='文字1' ItemName='Item1' Menu='Delete'>

          <Setter Property='Text' Value='Kp4' Note='内容'/>

          <Setter Property='ForeColor' Value='0,110,152' Note='颜色'/>

          <Setter Property='Name' Value='Elephant' Note='字体'/>

          <Setter Property='Size' Value='8' Note='字体大小'/>

          <Setter Property='Blod' Value='false' Note='是否采用粗体'/>

        </String>

        <String Note='文字2' ItemName='Item2' Menu='Delete'>

          <Setter Property='Text' Value='F107' Note='内容'/>

          <Setter Property='ForeColor' Value='255,110,152' Note='颜色'/>

          <Setter Property='Name' Value='Elephant' Note='字体'/>

          <Setter Property='Size' Value='8' Note='字体大小'/>

          <Setter Property='Blod' Value='false' Note='是否采用粗体'/>

        </String>
        
      </Letter>

    </Letters>

  </Chart.Custom>


</Chart>";
            #endregion

            // The XML string is parsed into an XElement and stored on the chart before CreateByXML
            // runs, because CreateByXML builds from whatever ChartXML holds at that moment.
            // Malformed XML would make Parse throw here and abort the constructor.
            myChart.ChartXML = System.Xml.Linq.XElement.Parse(xml);
            // This builds the chart's areas, axes and series from ChartXML. It must come before
            // InitData, which enumerates myChart.Series.
            myChart.CreateByXML();

            // Demo data is loaded straight after the build, so a freshly constructed control
            // already shows random values in each series.
            InitData();
        }
        #endregion

        #region 初始化数据
        /// <summary>
        /// Fills every series in myChart.Series with random demo values. Series whose type is
        /// Column, Range, Point or Bubble get eight points 12 hours apart, each with y1 and y2. All
        /// other types get a 1000-point random walk at 6-minute steps with no y2. The data is
        /// passed to the chart by series name through set_data_series_XML.
        /// </summary>
        private void InitData()
        {
            // These are the chart types treated as bar-like data. A series of any other type,
            // including the FastLine series in the embedded XML, takes the random-walk branch.
            List<System.Windows.Forms.DataVisualization.Charting.SeriesChartType> tyle = new List<System.Windows.Forms.DataVisualization.Charting.SeriesChartType>()
            {
                System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Range,
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Bubble};

            // i is never changed, so every series seeds its Random with 1. Two series in the same
            // branch therefore get identical y values.
            int i = 1;
            string[] xValue;
            double[] yValue1;
            double[] yValue2;

            // The current time is captured once, so all series share the same starting point for
            // their x labels.
            DateTime dt = DateTime.Now;

            foreach (System.Windows.Forms.DataVisualization.Charting.Series sr in myChart.Series)
            {
                // Membership is decided only by the series' ChartType as set by CreateByXML.
                if (tyle.Contains(sr.ChartType))
                {
                    //柱状数据
                    int len = 8;

                    // Fresh arrays are allocated for each series, so one series' values never leak
                    // into the next call to set_data_series_XML.
                    xValue = new string[len];
                    yValue1 = new double[len];
                    yValue2 = new double[len];
                    double temp = 180;

                    // A fixed seed makes the y values repeat on every run; only the x labels
                    // change, because they are offset from DateTime.Now.
                    Random rd = new Random(i);

                    for (int j = 0; j < len; j++)
                    {
                        //生成大于1的随机数
                        temp = rd.NextDouble() * 180;

                        // Values below 1 are redrawn from [0,100) until one reaches 1 or more. For
                        // example, a first draw of 0.003 gives 0.54, which is rejected and
                        // redrawn.
                        while (temp < 1)
                        {
                            temp = rd.NextDouble() * 100;
                        }
                        // Points are spaced 12 hours apart starting 12 hours after now. j = 0
                        // gives now + 12 h and j = 7 gives now + 96 h, formatted as "yyyy-MM-dd
                        // HH:mm".
                        xValue[j] = dt.AddHours((j + 1) * 12).ToString("yyyy-MM-dd HH:mm");

                        // The cast truncates rather than rounds, so a draw of 57.9 is stored as
                        // 57.
                        yValue1[j] = (int)temp;

                        // y2 is a separate draw in [0,50) and keeps its fraction; it is drawn
                        // after y1, so it consumes the next value of the same sequence.
                        yValue2[j] = rd.NextDouble() * 50;
                    }

                    // Both y arrays are passed, so the bar-type series receive paired values for
                    // each x.
                    myChart.set_data_series_XML(sr.Name, xValue, yValue1, yValue2);
                }
                else
                {
                    //折线图
                    int len = 1000;

                    xValue = new string[len];
                    yValue1 = new double[len];

                    // The walk starts at 100 and drifts from there. Unlike the bar branch, each
                    // value depends on the previous one.
                    double temp = 100;

                    // The seed is the same as in the bar branch, so the walk is also identical on
                    // every run.
                    Random rd = new Random(i);

                    for (int j = 0; j < len; j++)
                    {
                        // Each step adds a value in [-4,4). The float cast drops precision from
                        // the step before it is added to the double.
                        temp += (float)(rd.NextDouble() * 8 - 4);

                        // If the walk falls below 1 it keeps stepping until it is back at 1 or
                        // more, so no stored value is below 1. For example, 0.8 plus a step of
                        // +2.5 becomes 3.3.
                        while (temp < 1)
                        {
                            temp += (float)(rd.NextDouble() * 8 - 4);
                        }
                        // Points are 6 minutes apart starting at now itself. j = 0 gives now and j
                        // = 999 gives now + 5994 minutes, about 99.9 hours later.
                        xValue[j] = dt.AddMinutes(j * 6).ToString("yyyy-MM-dd HH:mm");

                        // Truncated to an integer like the bar values; a walk value of 103.7 is
                        // stored as 103.
                        yValue1[j] = (int)temp;
                    }

                    // An empty array, not null, is passed for y2, so the line series gets no
                    // second y value.
                    myChart.set_data_series_XML(sr.Name, xValue, yValue1, new double[0]);
                }
            }
        }
        #endregion

        #region 设置菜单
        /// <summary>
        /// 设置菜单
        /// </summary>
        /// <param name="Jx">默认有向前向后向最后，为单个页面这三个菜单不加载</param>
        public void SetMenu(string Jx = "")
        {
            // Builds a WinForms context menu whose items depend on Jx. An empty or blank Jx gives
            // only save. "double" (trimmed, any case) gives save and exit. Any other non-blank
            // text gives previous, next, last, save and exit, in that order. Jx must not be null,
            // because Trim is called on it.
            System.Windows.Forms.ContextMenu menu1 = new System.Windows.Forms.ContextMenu();

            // one is reused for each item; each branch assigns a new MenuItem to it before it is
            // added, so every menu entry is a separate object.
            System.Windows.Forms.MenuItem one = new System.Windows.Forms.MenuItem();
            // Paging items appear only for non-blank text other than "double". For example, "page"
            // or "zb " adds them, while "Double" or "   " does not.
            if (Jx.Trim() != "" && Jx.Trim().ToLower() != "double")
            {
                one = new System.Windows.Forms.MenuItem { Text = "上一页" };
                // Each paging item raises this control's matching event through a private handler,
                // so subscribers see this control as the sender.
                one.Click += Chart_Pre;
                menu1.MenuItems.Add(one);

                one = new System.Windows.Forms.MenuItem { Text = "下一页" };
                one.Click += Chart_Next;
                menu1.MenuItems.Add(one);

                one = new System.Windows.Forms.MenuItem { Text = "最后一页" };
                one.Click += Chart_Last;
                menu1.MenuItems.Add(one);
            }

            // The save item is always added, whatever Jx is, and calls mi_Save, which asks the
            // chart to save an image.
            one = new System.Windows.Forms.MenuItem { Text = "图片另存为..." };
            one.Click += mi_Save;
            menu1.MenuItems.Add(one);
            // The exit check uses Trim only, with no "double" exclusion, so "double" gets an exit
            // item but no paging items.
            if (Jx.Trim() != "")
            {
                one = new System.Windows.Forms.MenuItem { Text = "退出" };
                one.Click += Chart_Exit;
                menu1.MenuItems.Add(one);
            }

            // The finished menu is handed to the chart, which shows it; the items' Click handlers
            // are already attached at this point.
            myChart.ShowChartMenu(menu1);
        }
        #endregion

        #region XML数据
        /// <summary>
        /// 图表样式
        /// </summary>
        public System.Xml.Linq.XElement ChartXml
        {
            // Returns the XElement the chart currently holds. Before a new value is set, this is
            // the document Init parsed.
            get
            {
                return myChart.ChartXML;
            }
            // Setting this only stores the element on the chart; nothing is redrawn until
            // CreateByXml is called.
            set
            {
                myChart.ChartXML = value;
            }
        }

        /// <summary>
        /// XML绘制图表
        /// </summary>
        public void CreateByXml()
        {
            // The chart is cleared before rebuilding, so areas and series from the previous XML
            // are not kept alongside the new ones.
            myChart.clear();
            // This rebuilds from whatever ChartXml was last set to.
            myChart.CreateByXML();

            // InitData runs after every rebuild and overwrites each series with random demo
            // values. Real data set through SetData or the DataTable methods must therefore be
            // applied after CreateByXml, not before.
            InitData();
        }
        #endregion

        #region 设置数据
        #region 一般数据
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="name">序列名</param>
        /// <param name="xValue">X值</param>
        /// <param name="yValue1">Y1值</param>
        /// <param name="yValue2">Y2值</param>
        /// <param name="pointColor">点的颜色</param>
        /// <param name="tagValue">连线标记</param>
        public void SetData(string name, string[] xValue, double[] yValue1, double[] yValue2 = null, System.Drawing.Color[] pointColor = null, string[] tagValue = null)
        {
            // This forwards straight to the chart. Optional arguments left out reach
            // set_data_series_XML as null.
            myChart.set_data_series_XML(name, xValue, yValue1, yValue2, pointColor, tagValue);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="name">序列名</param>
        /// <param name="xValue">X值</param>
        /// <param name="yValue1">Y1值</param>
        /// <param name="yValue2">Y2值</param>
        /// <param name="pointColor">点的颜色</param>
        /// <param name="tagValue">连线标记</param>
        public void SetData(string name, List<string> xValue, List<double> yValue1, List<double> yValue2 = null, List<System.Drawing.Color> pointColor = null, List<string> tagValue = null)
        {
            // The list overload converts each list to an array. xValue and yValue1 must be
            // non-null, since ToArray is called on them directly; null optional lists are passed
            // on as null.
            myChart.set_data_series_XML(name, xValue.ToArray(), yValue1.ToArray(), yValue2 == null ? null : yValue2.ToArray(),
                pointColor == null ? null : pointColor.ToArray(), tagValue == null ? null : tagValue.ToArray());
        }
        #endregion

        #region 大数据不允许断续
        /// <summary>
        /// 大数据不允许断续
        /// </summary>
        /// <param name="name">曲线名</param>
        /// <param name="dt">数据表</param>
        /// <param name="BadFlag">无效值标志</param>
        public void SetDataNoGap(string name,System.Data.DataTable dt, string BadFlag)
        {
            // Reads a table where column 0 is x, column 1 is y1, column 2 (if present) is both y2
            // and a point size, and column 3 (if present) is an image string. Rows with a blank or
            // flagged x are skipped. A blank or flagged value becomes NaN (size 0, image ""). A y
            // value that does not parse ends the method without sending anything to the chart.
            List<string> xValue = new List<string>();
            List<double> yValue1 = new List<double>();
            List<double> yValue2 = new List<double>();
            List<int> size = new List<int>();
            List<string> image = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // BadFlag is split on commas and compared with the trimmed cell text, so it must
                // not be null. For example, with BadFlag "-999,9999" a row whose x cell is "9999"
                // is skipped entirely.
                if (dt.Rows[i][0].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][0].ToString().Trim()))
                {
                    continue;
                }
                // The stored x is the text produced by running the cell through ToDateTime and
                // then ToString, not the raw cell text.
                xValue.Add(dt.Rows[i][0].ToString().ToDateTime().ToString());
                //点1
                if (dt.Rows[i][1].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][1].ToString().Trim()))
                {
                    // NaN keeps y1 the same length as xValue, so a missing value stays at its x
                    // position instead of shifting later points.
                    yValue1.Add(double.NaN);
                }
                else
                {
                    try
                    {
                        // For example, "12.5" is added as 12.5, while a cell such as "n/a" that is
                        // not listed in BadFlag throws here.
                        yValue1.Add(double.Parse(dt.Rows[i][1].ToString().Trim()));
                    }
                    catch
                    {
                        // A parse failure returns at once. Values gathered so far are discarded
                        // and the series is left untouched.
                        return;
                    }
                }
                //点2
                if (dt.Columns.Count > 2)
                {
                    if (dt.Rows[i][2].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][2].ToString().Trim()))
                    {
                        yValue2.Add(double.NaN);
                        size.Add(0);
                    }
                    else
                    {
                        try
                        {
                            yValue2.Add(double.Parse(dt.Rows[i][2].ToString().Trim()));
                            // The same cell is parsed again and truncated to form the point size.
                            // For example, 7.8 gives y2 = 7.8 and size 7.
                            size.Add((int)double.Parse(dt.Rows[i][2].ToString().Trim()));
                        }
                        catch
                        {
                            // As with y1, an unparseable y2 ends the whole load.
                            return;
                        }
                    }
                }
                //点颜色
                if (dt.Columns.Count > 3)
                {
                    // Column 3 is stored as trimmed text, with blank or flagged cells kept as ""
                    // so the list stays aligned with x.
                    if (dt.Rows[i][3].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][3].ToString().Trim()))
                    {
                        image.Add("");
                    }
                    else
                    {
                        try
                        {
                            image.Add(dt.Rows[i][3].ToString().Trim());
                        }
                        catch
                        {
                            return;
                        }
                    }
                }
            }

            // With up to three columns, x, y1 and y2 go to SetData; the size list is not sent.
            // With two columns the y2 list is empty.
            if (dt.Columns.Count <= 3)
            {
                try
                {
                    // Any exception from the chart call is caught and dropped here, so the caller
                    // gets no signal that the data was not applied.
                    SetData(name, xValue, yValue1, yValue2);
                }
                catch { }
            }
            else
            {
                try
                {
                    // With four or more columns the point path is used. The arguments are
                    // positional, so the column 3 text list fills the color parameter and the
                    // image parameter stays null. The y2 values are not passed, only their
                    // truncated sizes.
                    SetPoinsData(name, xValue, yValue1, size, image);
                }
                catch { }
            }
        }

        /// <summary>
        /// 设置点数据
        /// </summary>
        /// <param name="name">序列名</param>
        /// <param name="xValue">X值</param>
        /// <param name="yValue">Y值</param>
        /// <param name="size">大小</param>
        /// <param name="color">颜色</param>
        public void SetPoinsData(string name,
            string[] xValue, double[] yValue,
            int[] size = null, string[] color = null, string[] image = null)
        {
            // Forwards to the chart's point setter. Any of size, color or image may be null.
            myChart.set_data_series_Point(name, xValue, yValue, size, color, image);
        }

        /// <summary>
        /// 设置点数据
        /// </summary>
        /// <param name="name">序列名</param>
        /// <param name="xValue">X值</param>
        /// <param name="yValue">Y值</param>
        /// <param name="size">大小</param>
        /// <param name="color">颜色</param>
        public void SetPoinsData(string name,
            List<string> xValue, List<double> yValue,
            List<int> size = null, List<string> color = null, List<string> image = null)
        {
            // Each optional list is converted only when it is not null; xValue and yValue must be
            // non-null.
            myChart.set_data_series_Point(name, xValue.ToArray(), yValue.ToArray(), size == null ? null : size.ToArray(), color == null ? null : color.ToArray(), image == null ? null : image.ToArray());
        }
        #endregion

        #region 大数据断续
        /// <summary>
        /// 大数据断续
        /// </summary>
        /// <param name="name">序列名</param>
        /// <param name="dt">数据表</param>
        /// <param name="dtStart">开始时间</param>
        /// <param name="dtEnd">结束时间</param>
        /// <param name="GapFlag">断续标志：间隔_单位_时间后缀_日期格式；如果为空则不进行断续处理</param>
        /// <param name="BadFlag">无效值标志</param>
        public void SetDataGap(string name,System.Data.DataTable dt, DateTime dtStart, DateTime dtEnd, string GapFlag, string BadFlag)
        {
            // Has two load paths. If GapFlag is usable, it walks a regular time grid from dtStart
            // to dtEnd and looks up each step in the table by key, giving NaN for steps with no
            // row. Otherwise it reads rows in table order as SetDataNoGap does, except that
            // unparseable numbers become NaN or 0 instead of aborting. Both paths send the result
            // through the same column-count choice.
            List<string> xValue = new List<string>();
            List<double> yValue1 = new List<double>();
            List<double> yValue2 = new List<double>();
            List<int> size = new List<int>();
            List<string> image = new List<string>();
            // isGap becomes true only after the grid walk completes; any earlier failure leaves it
            // false and the plain row-by-row load runs.
            bool isGap = false;

            // A blank GapFlag skips the grid walk entirely. GapFlag must not be null, because Trim
            // is called on it.
            if (GapFlag.Trim() != "")
            {
                //以dt.Columns[0]为主键

                bool isOK = true;
                try
                {
                    // Column 0 becomes the table's primary key so rows can be found by time key.
                    // The key stays set on the caller's table afterwards. If column 0 holds
                    // duplicate or null values, DataTable refuses the key, and the catch below
                    // sends the method to the plain load.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
                }
                catch (Exception)
                {
                    isOK = false;
                }

                #region 加载数据

                if (isOK)
                {
                    // now is the grid cursor: it is snapped once below and then advanced by factor
                    // units per step.
                    DateTime now = dtStart;
                    // GapFlag has four parts separated by underscores: step count, unit, suffix
                    // and key format. For example, "2_hour_00_yyyyMMddHH" walks from dtStart in
                    // two-hour steps. Missing parts, a count below 1 or an unknown unit leave ok
                    // false, and the plain load runs instead.
                    string[] section = GapFlag.Split('_');
                    // These defaults are only used if parsing succeeds; on failure ok is false and
                    // none of them is read.
                    int factor = 1;
                    string format = "";
                    string Tem = "";
                    string columnDateName = "";
                    bool ok = true;

                    try
                    {
                        // A non-numeric first part throws here, and fewer than four parts throws
                        // on the missing index. Both land in the catch, which turns off the grid
                        // walk.
                        factor = Convert.ToInt32(section[0]);
                        format = section[1].ToLower();
                        Tem = section[2];
                        columnDateName = section[3];
                    }
                    catch
                    {
                        ok = false;
                    }
                    // The unit is compared after ToLower, so "Hour" and "HOUR" are accepted. A
                    // count of 0 or a unit such as "week" falls back to the plain load.
                    if (factor < 1 || Array.IndexOf(new[] { "year", "month", "day", "hour", "minute" }, format) < 0)
                    {
                        ok = false;
                    }

                    if (ok)
                    {
                        // The start is truncated to the chosen unit and the third GapFlag part is
                        // appended before parsing. For example, with "hour" and a suffix of "00",
                        // a start at 13:47 becomes that day's digits, then "13", then "00". The
                        // composed text must be something ToDateTime can parse, because .Value is
                        // read without a check.
                        switch (format)
                        {
                            case "year":
                                now = (now.ToString("yyyy") + Tem).ToDateTime().Value;
                                break;
                            case "month":
                                now = (now.ToString("yyyyMM") + Tem).ToDateTime().Value;
                                break;
                            case "day":
                                now = (now.ToString("yyyyMMdd") + Tem).ToDateTime().Value;
                                break;
                            case "hour":
                                now = (now.ToString("yyyyMMddHH") + Tem).ToDateTime().Value;
                                break;
                            case "minute":
                                now = (now.ToString("yyyyMMddHHmm") + Tem).ToDateTime().Value;
                                break;
                        }

                        // The end is inclusive. For example, a snapped start of 10:00, an end of
                        // 14:00 and a step of two hours give points at 10:00, 12:00 and 14:00. If
                        // the snapped start is already past dtEnd, no point is added, yet isGap is
                        // still set and an empty series is sent.
                        while (now <= dtEnd)
                        {
                            // An x entry is added for every grid step, whether or not the table
                            // has a row for it, so the result has one point per step.
                            xValue.Add(now.ToString());

                            // The three passes fill y1, then y2 with size, then image, for the
                            // same step. Each pass adds exactly one entry, so xValue, yValue1,
                            // yValue2, size and image all end with the same length whatever the
                            // column count.
                            for (int i = 1; i < 4; i++)
                            {
                                // The lookup key is the step time formatted with the fourth
                                // GapFlag part, so column 0 must hold exactly that text. For
                                // example, with "yyyyMMddHH" a row keyed with minutes appended is
                                // never found. Find is repeated on each pass and returns null once
                                // the row is removed.
                                System.Data.DataRow dr = dt.Rows.Find(new object[] { now.ToString(columnDateName) }) as System.Data.DataRow;
                                if (dr == null)
                                {
                                    // With no matching row, every pass adds its empty marker: NaN
                                    // for y1, NaN plus size 0 for y2, and "" for image.
                                    if (i == 1)
                                    {
                                        yValue1.Add(double.NaN);
                                    }
                                    else if (i == 2)
                                    {
                                        yValue2.Add(double.NaN);
                                        size.Add(0);
                                    }
                                    else
                                    {
                                        image.Add("");
                                    }
                                }
                                else
                                {
                                    if (i == 1)
                                    {
                                        // The same blank and BadFlag test as the plain load.
                                        // Unlike SetDataNoGap, a parse failure below adds NaN
                                        // instead of ending the method.
                                        if (dr[1].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dr[1].ToString().Trim()))
                                        {
                                            yValue1.Add(double.NaN);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                yValue1.Add(double.Parse(dr[1].ToString().Trim()));
                                            }
                                            catch
                                            {
                                                yValue1.Add(double.NaN);
                                            }
                                        }
                                    }
                                    else if (i == 2)
                                    {
                                        // Tables with fewer than three columns are checked before
                                        // dr[2] is read, so they get NaN and size 0 without an
                                        // index error.
                                        if (dt.Columns.Count < 3 || dr[2].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dr[2].ToString().Trim()))
                                        {
                                            yValue2.Add(double.NaN);
                                            size.Add(0);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                yValue2.Add(double.Parse(dr[2].ToString().Trim()));
                                            }
                                            catch
                                            {
                                                yValue2.Add(double.NaN);
                                            }
                                            try
                                            {
                                                // The size is parsed separately from y2. A value
                                                // that parses as 7.8 gives size 7, and a failure
                                                // here adds 0 without affecting the y2 entry already
                                                // added.
                                                size.Add((int)double.Parse(dr[2].ToString().Trim()));
                                            }
                                            catch
                                            {
                                                size.Add(0);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // For tables with three or fewer columns, reading
                                            // dr[3] throws, and the catch adds "" so the image
                                            // list keeps its length.
                                            image.Add(dr[3].ToString().Trim());
                                        }
                                        catch
                                        {
                                            image.Add("");
                                        }
                                    }

                                    // After its last pass the matched row is deleted from the
                                    // caller's table, so the table passed in ends up smaller. Later
                                    // steps with the same key no longer see that row.
                                    if (i == 3) dt.Rows.Remove(dr);
                                }
                            }

                            // The cursor advances by factor units of the chosen unit; factor is at
                            // least 1, so the loop always moves forward toward dtEnd.
                            switch (format)
                            {
                                case "year":
                                    now = now.AddYears(factor);
                                    break;
                                case "month":
                                    now = now.AddMonths(factor);
                                    break;
                                case "day":
                                    now = now.AddDays(factor);
                                    break;
                                case "hour":
                                    now = now.AddHours(factor);
                                    break;
                                case "minute":
                                    now = now.AddMinutes(factor);
                                    break;
                            }
                        }
                        // Reached only after a complete walk, which tells the code below to skip
                        // the plain load.
                        isGap = true;
                    }
                }
                #endregion
            }

            if (!isGap)
            {
                xValue = new List<string>();
                yValue1 = new List<double>();
                yValue2 = new List<double>();
                size = new List<int>();
                image = new List<string>();
                #region 加载数据
                // This is the plain load, used when GapFlag is blank, the key cannot be set or
                // GapFlag does not parse. Rows are taken in table order, and rows with a blank or
                // flagged x are skipped. The table still carries its primary key if that step
                // succeeded.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i][0].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][0].ToString().Trim()))
                    {
                        continue;
                    }
                    // x text comes from ToDateTime then ToString, as in SetDataNoGap, so both
                    // paths produce x labels in the same form.
                    xValue.Add(dt.Rows[i][0].ToString().ToDateTime().ToString());
                    //点1
                    if (dt.Rows[i][1].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][1].ToString().Trim()))
                    {
                        yValue1.Add(double.NaN);
                    }
                    else
                    {
                        try
                        {
                            yValue1.Add(double.Parse(dt.Rows[i][1].ToString().Trim()));
                        }
                        catch
                        {
                            // An unparseable y1 becomes NaN here and loading continues, unlike
                            // SetDataNoGap, which stops at the first bad value.
                            yValue1.Add(double.NaN);
                        }
                    }
                    //点2
                    if (dt.Columns.Count > 2)
                    {
                        if (dt.Rows[i][2].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][2].ToString().Trim()))
                        {
                            yValue2.Add(double.NaN);
                            size.Add(0);
                        }
                        else
                        {
                            try
                            {
                                yValue2.Add(double.Parse(dt.Rows[i][2].ToString().Trim()));
                            }
                            catch
                            {
                                yValue2.Add(double.NaN);
                            }
                            try
                            {
                                // A failed size parse adds 0 on its own, so yValue2 and size keep
                                // equal lengths even when only one of the parses fails.
                                size.Add((int)double.Parse(dt.Rows[i][2].ToString().Trim()));
                            }
                            catch
                            {
                                size.Add(0);
                            }
                        }
                    }
                    //点颜色
                    if (dt.Columns.Count > 3)
                    {
                        if (dt.Rows[i][3].ToString().Trim() == "" || BadFlag.Split(',').ToList().Contains(dt.Rows[i][3].ToString().Trim()))
                        {
                            image.Add("");
                        }
                        else
                        {
                            try
                            {
                                image.Add(dt.Rows[i][3].ToString().Trim());
                            }
                            catch
                            {
                                image.Add("");
                            }
                        }
                    }
                }
                #endregion
            }

            // The choice mirrors SetDataNoGap. After a grid walk, the lists are already aligned,
            // so even a two-column table sends a yValue2 full of NaN to SetData.
            if (dt.Columns.Count <= 3)
            {
                try
                {
                    SetData(name, xValue, yValue1, yValue2);
                }
                catch { }
            }
            else
            {
                try
                {
                    // As in SetDataNoGap, the column 3 text fills the color position and the image
                    // argument stays null. Exceptions from the chart are dropped.
                    SetPoinsData(name, xValue, yValue1, size, image);
                }
                catch { }
            }
        }
        #endregion
        #endregion

        #region 设置坐标轴名称
        /// <summary>
        /// 设置坐标轴名称
        /// </summary>
        /// <param name="axis">坐标轴名</param>
        /// <param name="areaName">坐标龄名</param>
        /// <param name="text">说明文字</param>
        public void SetAxisNote(string axis, string areaName, string text)
        {
            // The wrapper passes an empty string as the chart method's third argument and puts the
            // text last.
            myChart.set_axis_note(axis, areaName, "", text);
        }
        #endregion

        #region 添加提示信息
        /// <summary>
        /// 添加提示信息
        /// </summary>
        /// <param name="seriesName">序列名</param>
        /// <param name="Tips">提示信息</param>
        public void SetToopTip(string seriesName, List<string> Tips)
        {
            // Tips is converted with ToArray, so it must not be null. The strings go to the chart
            // for the named series in list order.
            myChart.set_series_tooltipXml(seriesName, Tips.ToArray());
        }
        #endregion

        #region 设置坐标值范围
        /// <summary>
        /// 设置坐标值范围
        /// </summary>
        /// <param name="areaName">区域名称</param>
        /// <param name="axis">坐标轴名：AxisX;AxisX2;AxisY;AxisY2</param>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        public void SetRange(string areaName, string axis, string minValue, string maxValue)
        {
            // The chart method takes its arguments in a different order (axis, min, max, area), so
            // the wrapper reorders them. Keep this mapping if the signature changes.
            myChart.set_axis_labelRange(axis, minValue, maxValue, areaName);
        }

        /// <summary>
        /// 设置坐标轴标签格式
        /// </summary>
        /// <param name="axis">坐标轴名：AxisX;AxisX2;AxisY;AxisY2</param>
        /// <param name="font">标签字体格式：MM月dd日;HH时</param>
        /// <param name="areaName">区域名称</param>
        public void SetLabelStyle(string axis, string font, string areaName)
        {
            // Reordered from (axis, font, areaName) to the chart's argument order, which here
            // happens to be the same. The font text is a format string such as "MM月dd日".
            myChart.set_axis_labelStyle(axis, font, areaName);
        }

        /// <summary>
        /// 设置坐标值间隔
        /// </summary>
        /// <param name="areaName">区域名称</param>
        /// <param name="axis">坐标轴名：AxisX;AxisX2;AxisY;AxisY2</param>
        /// <param name="interval">间隔</param>
        public void SetInterval(string areaName, string axis, double interval)
        {
            // This wrapper takes the area first, but the chart method takes it last, so areaName
            // moves to the end.
            myChart.set_axis_labelInterval(axis, interval, areaName);
        }

        /// <summary>
        /// 设置坐标值间隔
        /// </summary>
        /// <param name="areaName">区域名称</param>
        /// <param name="axis">坐标轴名：AxisX;AxisX2;AxisY;AxisY2</param>
        /// <param name="Type">类型</param>
        /// <param name="interval">间隔</param>
        public void SetInterval(string areaName, string axis, string Type, double interval)
        {
            // The typed overload keeps the same argument order as the chart's own SetInterval.
            myChart.SetInterval(areaName, axis, Type, interval);
        }

        /// <summary>
        /// 设置是否显示
        /// </summary>
        /// <param name="areaName">区域名称</param>
        /// <param name="axis">坐标轴名：AxisX;AxisX2;AxisY;AxisY2</param>
        /// <param name="Type">类型</param>
        /// <param name="isShow">是否显示</param>
        public void SetEnabled(string areaName, string axis, string Type, bool isShow)
        {
            myChart.SetEnabled(areaName, axis, Type, isShow);
        }

        /// <summary>
        /// 设置序列是否可见
        /// </summary>
        /// <param name="seriesName">序列名</param>
        /// <param name="flag">True显示</param>
        public void SetSeriesVisible(string seriesName, string flag)
        {
            // The flag is passed as text, not bool; how the text is read is up to
            // set_series_hidden.
            myChart.set_series_hidden(seriesName, flag);
        }

        /// <summary>
        /// 另存图片
        /// </summary>
        /// <param name="filePath">图片路径，也可单加扩展名，将调用另存为</param>
        public void SavePicture(string filePath)
        {
            myChart.SavePicture(filePath);
        }

        /// <summary>
        /// 设置光标
        /// </summary>
        /// <param name="areaName">区域名</param>
        /// <param name="Type">方向：X;Y</param>
        /// <param name="Value">位置值</param>
        public void SetCursor(string areaName, string Type, double Value)
        {
            myChart.SetCursor(areaName, Type, Value);
        }

        /// <summary>
        /// 动态添加数据
        /// </summary>
        /// <param name="name">序列名</param>
        /// <param name="xValue">X值</param>
        /// <param name="yValue1">Y值</param>
        /// <param name="isEmpty">是否删除原数据</param>
        /// <param name="yValue2">Y2</param>
        /// <param name="pSize">点向</param>
        /// <param name="color">点颜色</param>
        /// <param name="toolTip">提示</param>
        public void AddPoint(string name, string xValue, double yValue1, bool isEmpty = false, double yValue2 = double.MaxValue, double pSize = double.MaxValue, string color = "", string toolTip = "")
        {
            // Unset optional numbers reach the chart as double.MaxValue and unset strings as "",
            // so those values serve as the markers for "not given".
            myChart.AddPoint(name, xValue, yValue1, isEmpty, yValue2, pSize, color, toolTip);
        }

        /// <summary>
        /// 清空序列数据
        /// </summary>
        /// <param name="name"></param>
        public void ClearSeriesData(string name)
        {
            myChart.ClearSeriesData(name);
        }

        /// <summary>
        /// 获取标注信息
        /// </summary>
        /// <returns></returns>
        public System.Tuple<double, double[], string> GetNote()
        {
            // The tuple is passed back unchanged from the chart.
            return myChart.GetNote();
        }

        #endregion

        /// <summary>
        /// 释放图形
        /// </summary>
        public void Dispose()
        {
            // Each field is disposed only when it is not null, so Dispose does not throw if
            // construction failed before a field was assigned.
            if (null != myChart)
            {
                myChart.Dispose();
            }

            if (null != Wf)
            {
                Wf.Dispose();
            }

            // Forces a full garbage collection on the calling thread once both objects are
            // disposed.
            GC.Collect();
        }

        #region 内部

        #region 弹出信息
        private void Chart_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Checks for subscribers first, so a click with no handlers attached is a no-op. The
            // original sender and WinForms arguments are passed through unchanged.
            if (MouseClick != null)
            {
                MouseClick(sender, e);
            }
        }
        #endregion

        #region 双击实现回调，用户实现翻页功能
        /// <summary>
        /// 双击
        /// </summary>
        private void Chart_DoubleMouseClick(object sender, EventArgs e)
        {
            // Unlike the single-click forwarder, this passes this control as the sender. It is
            // wired in the default and string constructors but not in the width/height one.
            if (DoubleMouseClick != null)
            {
                this.DoubleMouseClick(this, e);
            }
        }
        #endregion

        #region 导出图片
        /// <summary>
        /// 导出图片
        /// </summary>
        private void mi_Save(object sender, EventArgs e)
        {
            // The save menu item calls this, and the chart's own Save performs the export.
            myChart.Save();
        }
        #endregion

        #region 图片打印
        /// <summary>
        /// 图片打印
        /// </summary>
        private void mi_PrintView(object sender, EventArgs e)
        {
            myChart.PrintView();
        }
        #endregion

        #region 实现回调，用户实现翻页功能
        /// <summary>
        /// 上一页
        /// </summary>
        private void Chart_Pre(object sender, EventArgs e)
        {
            // Wired only when SetMenu received non-blank text other than "double". Subscribers
            // receive this control as the sender, with the menu item's event arguments.
            if (ChartPre != null)
            {
                this.ChartPre(this, e);
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        private void Chart_Next(object sender, EventArgs e)
        {
            // Same wiring rule as Chart_Pre: the "下一页" item exists only in the paging menu.
            if (ChartNext != null)
            {
                this.ChartNext(this, e);
            }
        }
        /// <summary>
        /// 最后一页
        /// </summary>
        private void Chart_Last(object sender, EventArgs e)
        {
            // Same wiring rule as Chart_Pre; reached from the "最后一页" item.
            if (ChartLast != null)
            {
                this.ChartLast(this, e);
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        private void Chart_Exit(object sender, EventArgs e)
        {
            // Reached from the "退出" item, which SetMenu adds for any non-blank argument, including
            // "double".
            if (ChartExit != null)
            {
                this.ChartExit(this, e);
            }
        }
        #endregion
        #endregion
    }
}
