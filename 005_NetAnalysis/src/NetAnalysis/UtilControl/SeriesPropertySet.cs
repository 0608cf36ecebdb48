/*
 * Edits the look of one chart Series through a WinForms panel with two fixed tabs and a third tab
 * built at load time. An XML template fills the chart type, gradient, drawing style and marker
 * style combo boxes with key:display pairs. The pairs are kept in each box's Tag so later lookups
 * can translate between the series' enum names and the text shown. On Load the current series
 * values are copied into the controls and the Colorful Series tab is built from a separate XML
 * file. ApplyProperties then validates the text boxes, writes the values back onto the series and
 * raises ApplySeriesPropertiesEvent with the series name. ApplyProperties relies on Load having
 * run first, because the Colorful Series object is created during Load.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;
using System.Xml.Linq;
using DataViewClient.UtilControl;
using NetAnalysis.Common;
using WpfControlLibrary;

namespace NetAnalysis.UtilControl
{
    public class SeriesPropertySet : UserControl, IPropertiesSet
    {
        private System.ComponentModel.IContainer components = null;

        private ComboBox seriesType_cb;
        private Label label5;
        private Label label1;
        private TextBox pointBorderWidth_tb;
        private ElementHost elementHost1;
        private ColorComboBox color_ccb;
        private Label label4;
        private GroupBox groupBox1;
        private ElementHost elementHost2;
        private ColorComboBox borderColor_ccb;
        private Label label2;
        private ElementHost elementHost3;
        private ColorComboBox gradientColor_ccb;
        private Label label3;
        private ElementHost elementHost4;
        private ColorComboBox shadowColor_ccb;
        private Label label6;
        private ComboBox gradientStyle_cb;
        private Label label7;
        private TextBox shadowoff_tb;
        private Label label8;
        private TabControlEx base_tabControl;
        private TabPage tabPage_base;
        private TabPage tabPage2;
        private ElementHost elementHost5;
        private ColorComboBox markerBorderColor_ccb;
        private Label label15;
        private ElementHost elementHost6;
        private ColorComboBox markerColor_ccb;
        private Label label16;
        private TextBox markerSize_tb;
        private Label label14;
        private TextBox markerBorderWidth_tb;
        private Label label12;
        private ComboBox markerStyle_cb;
        private Label label11;
        private TextBox pixelPointWidth_tb;
        private Label label10;
        private TextBox pointWidth_tb;
        private Label label9;
        private ComboBox drawingStyle_cb;
        private Label label13;
        private Label label17;

        /// <summary>
        /// Template XML whose Series.Attribute, Series.Custom and Series.Marker sections supply the
        /// combo box item lists. It is null with the parameterless constructor, and then init adds
        /// no items.
        /// </summary>
        private XElement m_templete;
        /// <summary>
        /// The series being edited: SetPropertyValues reads it on Load and ApplyProperties writes
        /// it. Its Tag must hold an XElement with a Series.Colors child.
        /// </summary>
        private Series m_series;
        /// <summary>
        /// Stays null until SetPropertyValues runs on Load with a series set; ApplyProperties calls
        /// SetXmlValue on it.
        /// </summary>
        private PropGroupBoxExpander ColorfulSeriesProp = null;

        /// <summary>
        /// Raised at the end of ApplyProperties with the edited series' name, after every value has
        /// been written.
        /// </summary>
        public event ApplySeriesPropertiesDel ApplySeriesPropertiesEvent;

        /// <summary>
        /// Disposes the component container only on explicit disposal; child controls are disposed
        /// by the base Control.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed Basic Properties and Marker Properties tabs. Each colour picker is a
        /// WPF ColorComboBox shown through its own ElementHost. Layout is suspended while the
        /// controls are added, so it is computed once at the end. Only seriesType_cb gets a change
        /// handler; the Load handler wired here fills the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.base_tabControl = new TabControlEx();
            this.tabPage_base = new TabPage();
            this.shadowoff_tb = new TextBox();
            this.label8 = new Label();
            this.groupBox1 = new GroupBox();
            this.elementHost4 = new ElementHost();
            this.shadowColor_ccb = new ColorComboBox();
            this.label6 = new Label();
            this.elementHost3 = new ElementHost();
            this.gradientColor_ccb = new ColorComboBox();
            this.label3 = new Label();
            this.elementHost2 = new ElementHost();
            this.borderColor_ccb = new ColorComboBox();
            this.label2 = new Label();
            this.elementHost1 = new ElementHost();
            this.color_ccb = new ColorComboBox();
            this.label4 = new Label();
            this.gradientStyle_cb = new ComboBox();
            this.label5 = new Label();
            this.label7 = new Label();
            this.seriesType_cb = new ComboBox();
            this.pointBorderWidth_tb = new TextBox();
            this.label1 = new Label();
            this.tabPage2 = new TabPage();
            this.label17 = new Label();
            this.elementHost5 = new ElementHost();
            this.markerBorderColor_ccb = new ColorComboBox();
            this.label15 = new Label();
            this.elementHost6 = new ElementHost();
            this.markerColor_ccb = new ColorComboBox();
            this.label16 = new Label();
            this.markerSize_tb = new TextBox();
            this.label14 = new Label();
            this.markerBorderWidth_tb = new TextBox();
            this.label12 = new Label();
            this.markerStyle_cb = new ComboBox();
            this.label11 = new Label();
            this.pixelPointWidth_tb = new TextBox();
            this.label10 = new Label();
            this.pointWidth_tb = new TextBox();
            this.label9 = new Label();
            this.drawingStyle_cb = new ComboBox();
            this.label13 = new Label();
            this.base_tabControl.SuspendLayout();
            this.tabPage_base.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // base_tabControl
            // 
            this.base_tabControl.ArrowColor = Color.Gainsboro;
            this.base_tabControl.BackColor = Color.Gainsboro;
            this.base_tabControl.BaseColor = Color.Gainsboro;
            this.base_tabControl.BorderColor = Color.Gainsboro;
            this.base_tabControl.Controls.Add(this.tabPage_base);
            this.base_tabControl.Controls.Add(this.tabPage2);
            this.base_tabControl.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.base_tabControl.Location = new Point(0, 0);
            this.base_tabControl.Margin = new Padding(3, 4, 3, 4);
            this.base_tabControl.Name = "base_tabControl";
            this.base_tabControl.SelectedIndex = 0;
            this.base_tabControl.Size = new Size(619, 351);
            this.base_tabControl.TabIndex = 13;
            // 
            // tabPage_base
            // 
            this.tabPage_base.Controls.Add(this.shadowoff_tb);
            this.tabPage_base.Controls.Add(this.label8);
            this.tabPage_base.Controls.Add(this.groupBox1);
            this.tabPage_base.Controls.Add(this.gradientStyle_cb);
            this.tabPage_base.Controls.Add(this.label5);
            this.tabPage_base.Controls.Add(this.label7);
            this.tabPage_base.Controls.Add(this.seriesType_cb);
            this.tabPage_base.Controls.Add(this.pointBorderWidth_tb);
            this.tabPage_base.Controls.Add(this.label1);
            this.tabPage_base.ForeColor = Color.FromArgb(60, 60, 60);
            this.tabPage_base.Location = new Point(4, 26);
            this.tabPage_base.Margin = new Padding(3, 4, 3, 4);
            this.tabPage_base.Name = "tabPage_base";
            this.tabPage_base.Padding = new Padding(3, 4, 3, 4);
            this.tabPage_base.Size = new Size(611, 321);
            this.tabPage_base.TabIndex = 0;
            this.tabPage_base.Text = "Basic Properties";
            this.tabPage_base.UseVisualStyleBackColor = true;
            // 
            // shadowoff_tb
            // 
            this.shadowoff_tb.Location = new Point(215, 134);
            this.shadowoff_tb.Margin = new Padding(3, 4, 3, 4);
            this.shadowoff_tb.Name = "shadowoff_tb";
            this.shadowoff_tb.Size = new Size(170, 21);
            this.shadowoff_tb.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(90, 137);
            this.label8.Name = "label8";
            this.label8.Size = new Size(90, 15);
            this.label8.TabIndex = 12;
            this.label8.Text = "Shadow Offset:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.elementHost4);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.elementHost3);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.elementHost2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.elementHost1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new Point(5, 167);
            this.groupBox1.Margin = new Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(3, 4, 3, 4);
            this.groupBox1.Size = new Size(590, 120);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Color";
            // 
            // elementHost4
            // 
            this.elementHost4.Location = new Point(393, 74);
            this.elementHost4.Margin = new Padding(3, 4, 3, 4);
            this.elementHost4.Name = "elementHost4";
            this.elementHost4.Size = new Size(191, 36);
            this.elementHost4.TabIndex = 16;
            this.elementHost4.Text = "elementHost4";
            this.elementHost4.Child = this.shadowColor_ccb;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(299, 86);
            this.label6.Name = "label6";
            this.label6.Size = new Size(88, 15);
            this.label6.TabIndex = 15;
            this.label6.Text = "Shadow Color:";
            // 
            // elementHost3
            // 
            this.elementHost3.Location = new Point(102, 74);
            this.elementHost3.Margin = new Padding(3, 4, 3, 4);
            this.elementHost3.Name = "elementHost3";
            this.elementHost3.Size = new Size(191, 36);
            this.elementHost3.TabIndex = 14;
            this.elementHost3.Text = "elementHost3";
            this.elementHost3.Child = this.gradientColor_ccb;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 86);
            this.label3.Name = "label3";
            this.label3.Size = new Size(90, 15);
            this.label3.TabIndex = 13;
            this.label3.Text = "Gradient Color:";
            // 
            // elementHost2
            // 
            this.elementHost2.Location = new Point(393, 22);
            this.elementHost2.Margin = new Padding(3, 4, 3, 4);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.Size = new Size(191, 36);
            this.elementHost2.TabIndex = 12;
            this.elementHost2.Text = "elementHost2";
            this.elementHost2.Child = this.borderColor_ccb;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(56, 33);
            this.label2.Name = "label2";
            this.label2.Size = new Size(40, 15);
            this.label2.TabIndex = 11;
            this.label2.Text = "Color:";
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new Point(102, 22);
            this.elementHost1.Margin = new Padding(3, 4, 3, 4);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(191, 36);
            this.elementHost1.TabIndex = 10;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.color_ccb;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(307, 33);
            this.label4.Name = "label4";
            this.label4.Size = new Size(80, 15);
            this.label4.TabIndex = 9;
            this.label4.Text = "Border Color:";
            // 
            // gradientStyle_cb
            // 
            this.gradientStyle_cb.FormattingEnabled = true;
            this.gradientStyle_cb.Location = new Point(215, 98);
            this.gradientStyle_cb.Margin = new Padding(3, 4, 3, 4);
            this.gradientStyle_cb.Name = "gradientStyle_cb";
            this.gradientStyle_cb.Size = new Size(170, 23);
            this.gradientStyle_cb.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(111, 30);
            this.label5.Name = "label5";
            this.label5.Size = new Size(68, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "Chart Type:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(123, 101);
            this.label7.Name = "label7";
            this.label7.Size = new Size(57, 15);
            this.label7.TabIndex = 17;
            this.label7.Text = "Gradient:";
            // 
            // seriesType_cb
            // 
            this.seriesType_cb.FormattingEnabled = true;
            this.seriesType_cb.Location = new Point(215, 27);
            this.seriesType_cb.Margin = new Padding(3, 4, 3, 4);
            this.seriesType_cb.Name = "seriesType_cb";
            this.seriesType_cb.Size = new Size(170, 23);
            this.seriesType_cb.TabIndex = 5;
            this.seriesType_cb.SelectedValueChanged += new EventHandler(this.seriesType_cb_SelectedValueChanged);
            // 
            // pointBorderWidth_tb
            // 
            this.pointBorderWidth_tb.Location = new Point(215, 64);
            this.pointBorderWidth_tb.Margin = new Padding(3, 4, 3, 4);
            this.pointBorderWidth_tb.Name = "pointBorderWidth_tb";
            this.pointBorderWidth_tb.Size = new Size(170, 21);
            this.pointBorderWidth_tb.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(43, 67);
            this.label1.Name = "label1";
            this.label1.Size = new Size(137, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "Datapoint Border Width:";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = Color.Gainsboro;
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.elementHost5);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.elementHost6);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.markerSize_tb);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.markerBorderWidth_tb);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.markerStyle_cb);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.pixelPointWidth_tb);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.pointWidth_tb);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.drawingStyle_cb);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.ForeColor = Color.FromArgb(60, 60, 60);
            this.tabPage2.Location = new Point(4, 26);
            this.tabPage2.Margin = new Padding(3, 4, 3, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3, 4, 3, 4);
            this.tabPage2.Size = new Size(611, 321);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Marker Properties";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(399, 55);
            this.label17.Name = "label17";
            this.label17.Size = new Size(162, 15);
            this.label17.TabIndex = 44;
            this.label17.Text = "Domain of Validity: (0.0 - 1.0)";
            // 
            // elementHost5
            // 
            this.elementHost5.Location = new Point(187, 245);
            this.elementHost5.Margin = new Padding(3, 4, 3, 4);
            this.elementHost5.Name = "elementHost5";
            this.elementHost5.Size = new Size(206, 36);
            this.elementHost5.TabIndex = 43;
            this.elementHost5.Text = "elementHost5";
            this.elementHost5.Child = this.markerBorderColor_ccb;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(48, 257);
            this.label15.Name = "label15";
            this.label15.Size = new Size(120, 15);
            this.label15.TabIndex = 42;
            this.label15.Text = "Marker Border Color:";
            // 
            // elementHost6
            // 
            this.elementHost6.Location = new Point(187, 207);
            this.elementHost6.Margin = new Padding(3, 4, 3, 4);
            this.elementHost6.Name = "elementHost6";
            this.elementHost6.Size = new Size(206, 36);
            this.elementHost6.TabIndex = 41;
            this.elementHost6.Text = "elementHost6";
            this.elementHost6.Child = this.markerColor_ccb;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(69, 218);
            this.label16.Name = "label16";
            this.label16.Size = new Size(99, 15);
            this.label16.TabIndex = 40;
            this.label16.Text = "Marker Fill Color:";
            // 
            // markerSize_tb
            // 
            this.markerSize_tb.Location = new Point(187, 144);
            this.markerSize_tb.Margin = new Padding(3, 4, 3, 4);
            this.markerSize_tb.Name = "markerSize_tb";
            this.markerSize_tb.Size = new Size(206, 21);
            this.markerSize_tb.TabIndex = 39;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(47, 180);
            this.label14.Name = "label14";
            this.label14.Size = new Size(121, 15);
            this.label14.TabIndex = 38;
            this.label14.Text = "Marker Border Width:";
            // 
            // markerBorderWidth_tb
            // 
            this.markerBorderWidth_tb.Location = new Point(187, 177);
            this.markerBorderWidth_tb.Margin = new Padding(3, 4, 3, 4);
            this.markerBorderWidth_tb.Name = "markerBorderWidth_tb";
            this.markerBorderWidth_tb.Size = new Size(206, 21);
            this.markerBorderWidth_tb.TabIndex = 37;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(95, 144);
            this.label12.Name = "label12";
            this.label12.Size = new Size(73, 15);
            this.label12.TabIndex = 36;
            this.label12.Text = "Marker Size:";
            // 
            // markerStyle_cb
            // 
            this.markerStyle_cb.FormattingEnabled = true;
            this.markerStyle_cb.Location = new Point(187, 111);
            this.markerStyle_cb.Margin = new Padding(3, 4, 3, 4);
            this.markerStyle_cb.Name = "markerStyle_cb";
            this.markerStyle_cb.Size = new Size(206, 23);
            this.markerStyle_cb.TabIndex = 35;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(92, 114);
            this.label11.Name = "label11";
            this.label11.Size = new Size(76, 15);
            this.label11.TabIndex = 34;
            this.label11.Text = "Marker Style:";
            // 
            // pixelPointWidth_tb
            // 
            this.pixelPointWidth_tb.Location = new Point(187, 81);
            this.pixelPointWidth_tb.Margin = new Padding(3, 4, 3, 4);
            this.pixelPointWidth_tb.Name = "pixelPointWidth_tb";
            this.pixelPointWidth_tb.Size = new Size(206, 21);
            this.pixelPointWidth_tb.TabIndex = 33;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(98, 84);
            this.label10.Name = "label10";
            this.label10.Size = new Size(70, 15);
            this.label10.TabIndex = 32;
            this.label10.Text = "Pixel Width:";
            // 
            // pointWidth_tb
            // 
            this.pointWidth_tb.Location = new Point(187, 52);
            this.pointWidth_tb.Margin = new Padding(3, 4, 3, 4);
            this.pointWidth_tb.Name = "pointWidth_tb";
            this.pointWidth_tb.Size = new Size(206, 21);
            this.pointWidth_tb.TabIndex = 31;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(96, 55);
            this.label9.Name = "label9";
            this.label9.Size = new Size(72, 15);
            this.label9.TabIndex = 30;
            this.label9.Text = "Point Width:";
            // 
            // drawingStyle_cb
            // 
            this.drawingStyle_cb.FormattingEnabled = true;
            this.drawingStyle_cb.Location = new Point(187, 22);
            this.drawingStyle_cb.Margin = new Padding(3, 4, 3, 4);
            this.drawingStyle_cb.Name = "drawingStyle_cb";
            this.drawingStyle_cb.Size = new Size(206, 23);
            this.drawingStyle_cb.TabIndex = 29;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(83, 25);
            this.label13.Name = "label13";
            this.label13.Size = new Size(85, 15);
            this.label13.TabIndex = 28;
            this.label13.Text = "Drawing Style:";
            // 
            // SeriesPropertySet
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.base_tabControl);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "SeriesPropertySet";
            this.Size = new Size(618, 352);
            this.Load += new EventHandler(this.SeriesPropertySet_Load);
            this.base_tabControl.ResumeLayout(false);
            this.tabPage_base.ResumeLayout(false);
            this.tabPage_base.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// With no template and no series, init adds no combo items and the Load handler leaves
        /// every control empty.
        /// </summary>
        public SeriesPropertySet()
        {
            InitializeComponent();
            init();
            initTabControlStyle();
        }

        /// <summary>
        /// The object must be a Series or the cast throws. Both fields are set before init so the
        /// template is available when the combo boxes are filled; obj is taken by ref but is not
        /// reassigned here.
        /// </summary>
        public SeriesPropertySet(ref object obj, XElement templete)
        {
            InitializeComponent();
            m_series = (Series)obj;
            m_templete = templete;
            init();
            initTabControlStyle();
        }

        public void ApplyProperties()
        {
            // Validation stops at the first bad text box, shows a message and focuses that box,
            // and nothing is written to the series.
            if (!CheckIsValidate()) return;

            // The shown combo text is translated back to its template key before the name switch;
            // text with no matching pair falls to the switch default.
            m_series.ChartType = GetSeriesChartTypeByName(ComboBoxItemCn2En(ref seriesType_cb));
            m_series.BorderWidth = CommonDatas.IntParse(pointBorderWidth_tb.Text, m_series.BorderWidth, 0);
            m_series.BackGradientStyle = GetGradientStyleByName(ComboBoxItemCn2En(ref gradientStyle_cb));
            m_series.ShadowOffset = CommonDatas.IntParse(shadowoff_tb.Text, m_series.ShadowOffset, 0);
            m_series.Color = FxColorConverter.string2Color(color_ccb.Text, m_series.Color);
            m_series.BorderColor = FxColorConverter.string2Color(borderColor_ccb.Text, m_series.BorderColor);
            m_series.BackSecondaryColor = FxColorConverter.string2Color(gradientColor_ccb.Text, m_series.BackSecondaryColor);
            m_series.ShadowColor = FxColorConverter.string2Color(shadowColor_ccb.Text, m_series.ShadowColor);

            // CustomProperties is rebuilt as a comma-joined list of the custom fields that are
            // set. For example, drawing style Cylinder, an empty pixel width and point width 0.6
            // give "DrawingStyle=Cylinder,PointWidth=0.6," and the trailing comma is cut below.
            string customProps = "";
            string drawingStyle = ComboBoxItemCn2En(ref drawingStyle_cb);
            // Default means no DrawingStyle entry, so the chart keeps its own default style.
            if (!string.IsNullOrEmpty(drawingStyle) && !"Default".Equals(drawingStyle))
                customProps += "DrawingStyle=" + drawingStyle + ",";
            if (!string.IsNullOrEmpty(pixelPointWidth_tb.Text))
                customProps += "PixelPointWidth=" + pixelPointWidth_tb.Text + ",";
            if (!string.IsNullOrEmpty(pointWidth_tb.Text))
                customProps += "PointWidth=" + pointWidth_tb.Text + ",";
            // When every custom field is empty, the existing CustomProperties string is left as it
            // was rather than cleared.
            if (customProps.Length > 0)
            {
                customProps = customProps.Substring(0, customProps.Length - 1);
                m_series.CustomProperties = customProps;
            }

            m_series.MarkerStyle = GetMarkerStyleByName(ComboBoxItemCn2En(ref markerStyle_cb));
            m_series.MarkerSize = CommonDatas.IntParse(markerSize_tb.Text, m_series.MarkerSize, 0);
            m_series.MarkerBorderWidth = CommonDatas.IntParse(markerBorderWidth_tb.Text, m_series.MarkerBorderWidth, 0);
            m_series.MarkerColor = FxColorConverter.string2Color(markerColor_ccb.Text, m_series.MarkerColor);
            m_series.MarkerBorderColor = FxColorConverter.string2Color(markerBorderColor_ccb.Text, m_series.MarkerBorderColor);

            // Writes the Colorful Series tab's values into the series' Series.Colors XML.
            // ColorfulSeriesProp is null unless Load built it, so this call needs Load to have run
            // with a series.
            ColorfulSeriesProp.SetXmlValue();

            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null invocation.
            ApplySeriesPropertiesDel handler = ApplySeriesPropertiesEvent;
            if (handler != null)
                handler(m_series.Name);
        }

        /// <summary>
        /// Maps a template key to a chart type; any other key, including an empty one, becomes
        /// Line.
        /// </summary>
        private SeriesChartType GetSeriesChartTypeByName(string name)
        {
            switch (name)
            {
                case "Line": return SeriesChartType.Line;
                case "Spline": return SeriesChartType.Spline;
                case "StepLine": return SeriesChartType.StepLine;
                case "FastLine": return SeriesChartType.FastLine;
                case "Column": return SeriesChartType.Column;
                case "Area": return SeriesChartType.Area;
                case "Point": return SeriesChartType.Point;
                case "RangeColumn": return SeriesChartType.RangeColumn;
                default: return SeriesChartType.Line;
            }
        }

        /// <summary>
        /// Unknown or empty keys give no gradient.
        /// </summary>
        private GradientStyle GetGradientStyleByName(string name)
        {
            switch (name)
            {
                case "None": return GradientStyle.None;
                case "LeftRight": return GradientStyle.LeftRight;
                case "TopBottom": return GradientStyle.TopBottom;
                case "Center": return GradientStyle.Center;
                case "DiagonalLeft": return GradientStyle.DiagonalLeft;
                case "DiagonalRight": return GradientStyle.DiagonalRight;
                case "HorizontalCenter": return GradientStyle.HorizontalCenter;
                case "VerticalCenter": return GradientStyle.VerticalCenter;
                default: return GradientStyle.None;
            }
        }

        /// <summary>
        /// Unknown or empty keys give no marker.
        /// </summary>
        private MarkerStyle GetMarkerStyleByName(string name)
        {
            switch (name)
            {
                case "None": return MarkerStyle.None;
                case "Square": return MarkerStyle.Square;
                case "Circle": return MarkerStyle.Circle;
                case "Diamond": return MarkerStyle.Diamond;
                case "Triangle": return MarkerStyle.Triangle;
                case "Cross": return MarkerStyle.Cross;
                case "Star4": return MarkerStyle.Star4;
                case "Star5": return MarkerStyle.Star5;
                case "Star6": return MarkerStyle.Star6;
                case "Star10": return MarkerStyle.Star10;
                default: return MarkerStyle.None;
            }
        }

        /// <summary>
        /// Sets the tab control's font and colours again after the layout code has run.
        /// </summary>
        private void initTabControlStyle()
        {
            base_tabControl.Font = new Font("Arial", 9f);
            base_tabControl.BackColor = Color.Gainsboro;
            base_tabControl.BaseColor = Color.Gainsboro;
            base_tabControl.BorderColor = Color.Gainsboro;
        }

        /// <summary>
        /// Each lookup expects the named section, a child with that Property attribute, and a Note
        /// attribute on it. If any of these is missing, a NullReferenceException ends construction.
        /// </summary>
        private void init()
        {
            if (m_templete == null) return;

            string note = FindChildByPropertyName(m_templete.Element("Series.Attribute"), "ChartType").Attribute("Note").Value;
            SetComboBoxItems(note, ref seriesType_cb);
            note = FindChildByPropertyName(m_templete.Element("Series.Attribute"), "BackGradientStyle").Attribute("Note").Value;
            SetComboBoxItems(note, ref gradientStyle_cb);
            note = FindChildByPropertyName(m_templete.Element("Series.Custom"), "DrawingStyle").Attribute("Note").Value;
            SetComboBoxItems(note, ref drawingStyle_cb);
            note = FindChildByPropertyName(m_templete.Element("Series.Marker"), "MarkerStyle").Attribute("Note").Value;
            SetComboBoxItems(note, ref markerStyle_cb);
        }

        /// <summary>
        /// Reads the bracketed part of a Note as semicolon-separated key:display pairs and lists
        /// the display parts. For a Note ending in "[Line:L;Column:C]" the content is
        /// "Line:L;Column:C", giving items L and C. The substring length drops the final character,
        /// so the bracketed list must end the Note. Each pair needs a colon or the [1] index
        /// throws. The raw pairs go into Tag for the translation helpers.
        /// </summary>
        private void SetComboBoxItems(string note, ref ComboBox cb)
        {
            int start = note.IndexOf('[');
            if (start == -1) return;

            string content = note.Substring(start + 1, note.Length - start - 2);
            string[] items = content.Split(';');
            if (items == null) return;

            foreach (string item in items)
            {
                cb.Items.Add(item.Split(':')[1]);
            }
            cb.Tag = items;
        }

        /// <summary>
        /// Returns the first child whose Property attribute equals name, or null when none matches.
        /// A child without a Property attribute throws.
        /// </summary>
        private XElement FindChildByPropertyName(XElement pxel, string name)
        {
            XElement result = null;
            foreach (XElement child in pxel.Elements())
            {
                if (child.Attribute("Property").Value.Equals(name))
                {
                    result = child;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies series values into the controls, translating enum names to display text through
        /// each box's Tag pairs, then builds the Colorful Series tab. It returns early when no
        /// series was given, which leaves ColorfulSeriesProp null.
        /// </summary>
        private void SetPropertyValues()
        {
            if (m_series == null) return;

            seriesType_cb.Text = ComboBoxItemEn2Cn(m_series.ChartType.ToString(), ref seriesType_cb);
            pointBorderWidth_tb.Text = m_series.BorderWidth.ToString();
            gradientStyle_cb.Text = ComboBoxItemEn2Cn(m_series.BackGradientStyle.ToString(), ref gradientStyle_cb);
            shadowoff_tb.Text = m_series.ShadowOffset.ToString();
            color_ccb.Text = FxColorConverter.Color2string(m_series.Color);
            borderColor_ccb.Text = FxColorConverter.Color2string(m_series.BorderColor);
            gradientColor_ccb.Text = FxColorConverter.Color2string(m_series.BackSecondaryColor);
            shadowColor_ccb.Text = FxColorConverter.Color2string(m_series.ShadowColor);

            string drawingStyle = ComboBoxItemEn2Cn(m_series["DrawingStyle"], ref drawingStyle_cb);
            // When the translated drawing style is empty the box shows Default, the same value
            // ApplyProperties treats as "no entry".
            drawingStyle_cb.Text = string.IsNullOrEmpty(drawingStyle) ? "Default" : drawingStyle;
            pointWidth_tb.Text = m_series["PointWidth"];
            pixelPointWidth_tb.Text = m_series["PixelPointWidth"];

            markerStyle_cb.Text = ComboBoxItemEn2Cn(m_series.MarkerStyle.ToString(), ref markerStyle_cb);
            markerSize_tb.Text = m_series.MarkerSize.ToString();
            markerBorderWidth_tb.Text = m_series.MarkerBorderWidth.ToString();
            markerColor_ccb.Text = FxColorConverter.Color2string(m_series.MarkerColor);
            markerBorderColor_ccb.Text = FxColorConverter.Color2string(m_series.MarkerBorderColor);

            // A new expander and a new tab are created each time this runs.
            ColorfulSeriesProp = new PropGroupBoxExpander();
            // The series' Tag XML supplies its Series.Colors element. AutoCreate receives it by
            // ref, together with the Color element from ColorfulSeries.xml in the program folder.
            XElement colorsElement = ((XElement)m_series.Tag).Element("Series.Colors");
            ColorfulSeriesProp.AutoCreate(
                XDocument.Load(GetProgramPath() + "XmlTempletes/ColorfulSeries.xml").Element("Color").ToString(),
                ref colorsElement, "Color", "Attachment");
            System.Windows.Media.Brush foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(60, 60, 60));
            ColorfulSeriesProp.Control.FontFamily = new System.Windows.Media.FontFamily("Arial");
            ColorfulSeriesProp.Control.Foreground = foreground;
            ColorfulSeriesProp.SetExpand();
            AddToTabControl(ColorfulSeriesProp, "Colorful Series");
        }

        /// <summary>
        /// Returns the executable's folder with a trailing backslash: for C:\app\x.exe the
        /// substring keeps everything up to and including the last backslash, giving C:\app\.
        /// </summary>
        public static string GetProgramPath()
        {
            string path = Process.GetCurrentProcess().MainModule.FileName;
            path = path.Substring(0, path.LastIndexOf('\\') + 1);
            return path;
        }

        /// <summary>
        /// Wraps the WPF expander in a scroll viewer styled by the library's shared resource
        /// dictionary, hosts it through an ElementHost and adds it as a new tab page.
        /// </summary>
        private void AddToTabControl(PropGroupBoxExpander pgbe, string title)
        {
            System.Windows.Controls.ScrollViewer scrollViewer = new System.Windows.Controls.ScrollViewer();
            scrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            scrollViewer.Content = pgbe.Control;
            System.Windows.ResourceDictionary resources = new System.Windows.ResourceDictionary();
            resources.Source = new Uri("WpfControlLibrary;component/Dictionary4All.xaml", UriKind.RelativeOrAbsolute);
            scrollViewer.Resources = resources;

            ElementHost host = new ElementHost();
            host.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            host.Child = scrollViewer;

            TabPage page = new TabPage();
            page.Text = title;
            page.AutoScroll = true;
            page.Controls.Add(host);
            base_tabControl.TabPages.Add(page);

            // Sizing is done after the page is added to the tab control. The width minus 20, with
            // Left set to 10, leaves 10 pixels on each side.
            host.Width = page.Width - 20;
            host.Left = 10;
            host.Height = page.Height - 2;
        }

        /// <summary>
        /// Finds the pair whose key equals str and returns its display part. With no match, or with
        /// no Tag, the input is returned unchanged, and null becomes an empty string.
        /// </summary>
        private string ComboBoxItemEn2Cn(string str, ref ComboBox cb)
        {
            string result = string.IsNullOrEmpty(str) ? "" : str;
            string[] items = (string[])cb.Tag;
            if (items != null)
            {
                foreach (string item in items)
                {
                    string[] parts = item.Split(':');
                    if (parts.Length == 2 && parts[0].Equals(str))
                    {
                        result = parts[1];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Works the other way from ComboBoxItemEn2Cn: it finds the pair whose display part equals
        /// the box text and returns the key, otherwise the box text itself. Pairs that split into
        /// more than two parts are skipped by both helpers.
        /// </summary>
        private string ComboBoxItemCn2En(ref ComboBox cb)
        {
            string result = string.IsNullOrEmpty(cb.Text) ? "" : cb.Text;
            string[] items = (string[])cb.Tag;
            if (items != null)
            {
                foreach (string item in items)
                {
                    string[] parts = item.Split(':');
                    if (parts.Length == 2 && parts[1].Equals(cb.Text))
                    {
                        result = parts[0];
                        break;
                    }
                }
            }
            return result;
        }

        private void SeriesPropertySet_Load(object sender, EventArgs e)
        {
            // SetPropertyValues must run first so the chart type box holds the loaded value before
            // the enabled state is derived from it.
            SetPropertyValues();
            // Null sender and args are enough here, because the handler reads only seriesType_cb.
            seriesType_cb_SelectedValueChanged(null, null);
        }

        /// <summary>
        /// Only the two Basic tab widths must be non-empty; the point widths and marker fields may
        /// be left blank.
        /// </summary>
        private bool CheckIsValidate()
        {
            if (!IntTextBoxValidate(ref pointBorderWidth_tb, "数据点边框宽度", true)) return false;
            if (!IntTextBoxValidate(ref shadowoff_tb, "阴影偏移量", true)) return false;
            if (!DoubleTextBoxValidate(ref pointWidth_tb, "宽度", false)) return false;
            if (!DoubleTextBoxValidate(ref pixelPointWidth_tb, "像素宽度", false)) return false;
            if (!IntTextBoxValidate(ref markerSize_tb, "标记大小", false)) return false;
            if (!IntTextBoxValidate(ref markerBorderWidth_tb, "标记边框宽度", false)) return false;
            return true;
        }

        /// <summary>
        /// With checkEmpty true, empty text goes to int.Parse and fails; with it false, empty text
        /// passes. Any parse failure shows a message, moves focus to the box and returns false.
        /// </summary>
        private bool IntTextBoxValidate(ref TextBox tb, string description, bool checkEmpty)
        {
            bool isSuc = false;
            try
            {
                try
                {
                    if (checkEmpty || !string.IsNullOrEmpty(tb.Text)) int.Parse(tb.Text);
                    isSuc = true;
                }
                catch (System.Exception)
                {
                    MessageBox.Show("IInput is illegal!", "Info");
                    tb.Focus();
                }
            }
            finally { }
            return isSuc;
        }

        /// <summary>
        /// Follows the same rule as IntTextBoxValidate but accepts any double, so 0.6 passes here
        /// although it would fail the integer check.
        /// </summary>
        private bool DoubleTextBoxValidate(ref TextBox tb, string description, bool checkEmpty)
        {
            bool isSuc = false;
            try
            {
                try
                {
                    if (checkEmpty || !string.IsNullOrEmpty(tb.Text)) double.Parse(tb.Text);
                    isSuc = true;
                }
                catch (System.Exception)
                {
                    MessageBox.Show("IInput is illegal!", "Info");
                    tb.Focus();
                }
            }
            finally { }
            return isSuc;
        }

        /// <summary>
        /// Compares the selected item's text, lowercased, with column and rangecolumn. Those two
        /// enable drawing style and point width; anything else, including no selection, disables
        /// them. Pixel width is disabled in both branches.
        /// </summary>
        public void seriesType_cb_SelectedValueChanged(object sender, EventArgs e)
        {
            string tp = seriesType_cb.SelectedItem == null ? "" : seriesType_cb.SelectedItem.ToString().ToLower();
            if (tp == "column" || tp == "rangecolumn")
            {
                drawingStyle_cb.Enabled = true;
                pixelPointWidth_tb.Enabled = false;
                pointWidth_tb.Enabled = true;
            }
            else
            {
                drawingStyle_cb.Enabled = false;
                pixelPointWidth_tb.Enabled = false;
                pointWidth_tb.Enabled = false;
            }
        }
    }
}
