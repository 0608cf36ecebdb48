/*
 * Declares the contracts of the chart control. The first is a dispatch-only COM interface listing
 * every operation a page script can call: areas, legends, series, axes, data, inserted overlays,
 * tooltip, XML building, clearing, saving and printing. The second is the IObjectSafety
 * declaration that a script host queries before it lets script drive the control. Two small
 * interfaces let child controls report their area and let editable controls exchange their
 * properties as XML. DrawChart implements the first two.
 */
using System.Drawing;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace ChartUtil
{
    /// <summary>
    /// DrawChart 的 COM 调度接口：网页脚本宿主调用的方法。
    /// </summary>
    [ComVisible(true)]
    [Guid("9F1F6B5E-2D6A-4C1B-9E63-3E8F0A6C2B11")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Chart_Interface
    {
        void add_area(string strName);
        void add_legend(string strName);
        void add_serial_line(string serialAttr, string areaName);
        void add_serial_area(string serialAttr, string areaName);
        void add_serial_column(string serialAttr, string areaName);
        void add_serial_point(string serialAttr, string areaName);
        void add_serial_rangeColumn(string serialAttr, string areaName);
        /// <summary>
        /// minArray, maxArray and colorArray pair by index. DrawColorsBars paints the resulting bar
        /// beside the left or right Y axis, depending on yName.
        /// </summary>
        void add_MultiColorsBar(string areaName, string yName, int width, double[] minArray, double[] maxArray, string[] colorArray);
        void set_chart_location(int x, int y);
        void set_chart_name(string font);
        void set_chart_size(int width, int height);
        void set_chart_style(string style);
        void set_area_alignWith(string areaName);
        void set_area_backcolor(short R, short G, short B, string areaName);
        void set_area_gradientBackColor(string type, string startColor, string endColor, string areaName);
        void set_area_Interlaced(string areaName, string axisName, string color);
        void set_axis_customLabel(string axis, double fromValue, double toValue, string font, string areaName);
        void set_axis_endLabelShow(string axis, string showFlag, string areaName);
        void set_axis_labelFormat(string axis, string format, string areaName);
        void set_axis_labelInterval(string axis, double interval, string areaName);
        void set_axis_labelMarkShow(string axis, string showFlag, string areaName);
        void set_axis_labelRange(string axis, string minValue, string maxValue, string areaName);
        void set_axis_labelStyle(string axis, string font, string areaName);
        void set_axis_markLength(string axis, int length, string color, string areaName);
        /// <summary>
        /// font and text are optional; text is typed object, so script can pass any value.
        /// </summary>
        void set_axis_note(string axis, string areaName, string font = "", object text = null);
        void set_axis_show(string axis, string showFlag, string areaName);
        void set_axis_style(string axis, string color, string lineType, string arrowStyle, int width, string areaName);
        void set_axis_width(string axis, short width, string areaName);
        void set_axisY_isLog(string axis, string isLog, string mBase, string areaName);
        void set_grid_style(string axis, string majorLine, string minorLine, string areaName);
        void set_legend_docking(string docking, string legName);
        void set_legend_show(string isShowLegend, string legName);
        void set_series_alpha(string seriesName, double alpha);
        void set_series_hidden(string seriesName, string flag);
        void set_series_showTooltip(string isShowTooltip, string seriesName);
        void set_series_tooltip(string seriesName, string[] Tips);
        void set_series_tooltipXml(string seriesName, string[] Tips);
        void set_series_zOrder(string[] seriesName);
        /// <summary>
        /// COM interop exports overloaded methods under decorated names, so script sees this
        /// overload and the next one as separate members.
        /// </summary>
        void set_data_series(string name, double[] xValue, double[] yValue);
        void set_data_series(string name, string[] xValue, double[] yValue);
        void set_data_series_Point(string name, string[] xValue, double[] yValue, int[] size);
        /// <summary>
        /// Every parameter after yValue is optional, so the shorter overload above and this one
        /// differ only in the trailing arrays.
        /// </summary>
        void set_data_series_Point(string name, string[] xValue, double[] yValue, int[] size = null, string[] color = null, string[] image = null);
        void set_data_series_rangeColumn(string name, string[] xValue, double[] minYValue, double[] maxYValue);
        /// <summary>
        /// pointColor is a .NET Color array, unlike the colour strings taken by the other members.
        /// </summary>
        void set_data_series_XML(string name, string[] xValue, double[] yValue1, double[] yValue2 = null, Color[] pointColor = null, string[] tagValue = null);
        void set_data_multiColorsSeries(string seriesName, double[] minArray, double[] maxArray, string[] colorArray);
        void set_data_collectionsSeries(string[] seriesName, string[] xColumn, string[] yColumn, dalrorexPlotData[] plotDataValue);
        void set_data_emptyValue(string seriesName);
        void set_data_seriesDataValueType(string name, string xy, string type);
        /// <summary>
        /// The absolute inserts take pixel positions. The relative ones take axis values, and x is
        /// text there because it may hold a date.
        /// </summary>
        void insert_character_absolute(int x, int y, string font, string areaName);
        void insert_character_relative(string x, double y, string font, string areaName);
        void insert_hline_relative(string y, string line, string areaName);
        void insert_image_absolute(int x, int y, string path, string areaName);
        void insert_image_relative(string x, int y, string path, string areaName);
        void insert_vline_absolute(string x, string line, string areaName);
        void insert_vline_relative(string x, string line, string areaName);
        void set_ToopTip(string para);
        void CreateByXML();
        /// <summary>
        /// Removes everything; the overload below takes an area name.
        /// </summary>
        void clear();
        void clear(string areaName);
        void Save();
        void SavePicture(string filePath);
        void PrintView();
    }

    /// <summary>
    /// 控件的脚本安全声明（IObjectSafety）。
    /// </summary>
    [ComVisible(true)]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectSafety
    {
        /// <summary>
        /// The host reads the supported and enabled safety options for an interface here, then
        /// requests options through SetInterfaceSafetyOptions.
        /// </summary>
        void GetInterfaceSafetyOptions(int riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
        void SetInterfaceSafetyOptions(int riid, int dwOptionsSetMask, int dwEnabledOptions);
    }

    /// <summary>
    /// 放在图表上的子控件报告自己所属的区域。
    /// </summary>
    public interface IGetChartsInfo
    {
        /// <summary>
        /// The returned name should equal a ChartArea.Name, because overlays are matched to areas
        /// by exact name.
        /// </summary>
        string GetAreaName();
    }

    /// <summary>
    /// 可在属性界面编辑的控件：取出和应用其属性 XML。
    /// </summary>
    public interface IPropertyDisplay
    {
        /// <summary>
        /// Takes a template element and returns it filled with the control's current attributes.
        /// </summary>
        XElement GetAttributesXml(XElement templete);
        /// <summary>
        /// Passed by ref, so the implementation may replace the caller's element and not only edit
        /// it.
        /// </summary>
        void SetAttributesXml(ref XElement xml);
    }
}
