/*
 * A Windows Forms user control, registered for COM under a fixed GUID and ProgId, that wraps a
 * Chart. It hands out that chart's areas and series and the names of the selected area and axis,
 * declares click events, and parses color strings through a static helper.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;

namespace ChartUtil
{
    [Guid("58714E18-2C3A-4FE1-94B4-3C2A6FF2662E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ChartUtil.DrawChart")]
    [ComDefaultInterface(typeof(Chart_Interface))]
    [ComVisible(true)]
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        /// <summary>
        /// A plain flag kept in a backing field; nothing here reads it, so it changes no behavior
        /// by itself.
        /// </summary>
        [DefaultValue(false), Description("是否要移除上面和下面的相同内容的相对位置文字")]
        public bool RemoveSameLabel
        {
            get { return _removeSameLabel; }
            set { _removeSameLabel = value; }
        }

        /// <summary>
        /// Holds the point being dragged, kept across mouse events.
        /// </summary>
        private DataPoint MovePoint;//当前拖动的点

        private Chart _Chart;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not when a finalizer
            // calls this with false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases so the base control releases its own resources.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DrawChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "DrawChart";
            this.Size = new System.Drawing.Size(203, 150);
            this.ResumeLayout(false);

        }

        #endregion

        #region 事件

        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        public event System.Windows.Forms.MouseEventHandler ChartMouseClick;

        /// <summary>
        /// 鼠标双击事件
        /// </summary>
        public event System.EventHandler ChartMouseDoubleClick;

        /// <summary>
        /// 图形元素双击事件
        /// </summary>
        public event System.Windows.Forms.MouseEventHandler ChartElementDoubleClick; 

        #endregion

        #region 属性

        /// <summary>
        /// 图形的区域
        /// </summary>
        public ChartAreaCollection Areas
        {
            // Returns the wrapped chart's own collection, so changes made by callers act on the
            // chart directly.
            get { return _Chart.ChartAreas; }
        }

        /// <summary>
        /// 图形的具体数据
        /// </summary>
        public SeriesCollection Series
        {
            get { return _Chart.Series; }
        }

        /// <summary>
        /// 当前选中的区域
        /// </summary>
        public string SelectAreaName
        {
            // Read-only here; the value is set elsewhere in the class.
            get { return _SelectAreaName; }
        }

        /// <summary>
        /// 当前选中的坐标系
        /// </summary>
        public string SelectAxisName
        {
            get { return _SelectAxisName; }
        }

        #endregion

        /// <summary>
        /// 从字符串转换为颜色 例如 r,g,b 或 alpha,r,g,b 或 颜色名称
        /// </summary>
        /// <param name="strColor"></param>
        /// <returns></returns>
        public static Color FamtStringColor(string strColor)
        { 
            // Commas decide the format: "255,0,0" gives three parts, "red" gives one.
            string[] arrColor = strColor.Split(new char[] { ',' });

            if (arrColor.Length > 1)
            {
                // Three parts give an opaque color, so "255,0,0" is red with alpha 255. Other
                // multi-part input reads the first four parts as alpha, red, green, blue.
                if (arrColor.Length == 3)
                    return Color.FromArgb(Convert.ToInt32(arrColor[0]),   Convert.ToInt32(arrColor[1]), Convert.ToInt32(arrColor[2]));
                else
                    return Color.FromArgb( Convert.ToInt32(arrColor[0]), Convert.ToInt32(arrColor[1]), Convert.ToInt32(arrColor[2]), Convert.ToInt32(arrColor[3]));
            }
            else
            {
                // A single part is taken as a known color name.
                return Color.FromName(strColor);
            }
        }

    }
}
