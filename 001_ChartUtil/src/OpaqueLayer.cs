/*
 * Draws a translucent panel over a chart, with its border and fill colours read from an XML
 * config, and optionally a date label whose format depends on the span and group settings. The
 * constructor stores the time, span, group flag and config. OnPaint then reads every colour, font
 * size and label position from that stored state, and FamtStringColor turns each config string
 * into a Color. A mouse-up only invalidates the control, so every redraw goes back through
 * OnPaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Linq;

namespace ChartUtil
{
    /// <summary>
    /// Each config lookup reads the Value attribute of a named child element, so the XML must
    /// contain every element that the chosen paint branch asks for.
    /// </summary>
    public class OpaqueLayer : UserControl
    {

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Date text that DateTime.Parse reads at paint time; empty means no label is drawn, and
        /// for non-group panels it also selects the select-panel colours instead of the split-panel
        /// ones.
        /// </summary>
        string _time;
        /// <summary>
        /// Only "day", "month" and "year" draw a label; any other value, including the default
        /// empty string, leaves just the coloured panel.
        /// </summary>
        string _span;
        /// <summary>
        /// True switches to the TopPanel colours and fonts and to the top-aligned label layouts.
        /// </summary>
        bool _isgroup;

        public string Stime
        {
            get { return _time; }
        }

        /// <summary>
        /// Stays null with the parameterless constructor, which makes OnPaint return right after
        /// base.OnPaint and draw nothing of its own.
        /// </summary>
        XElement ConfigXML;
        public OpaqueLayer()
        {
            InitializeComponent();
            // Opaque with AllPaintingInWmPaint stops the background from being erased, so the
            // panel's look comes only from the painting in OnPaint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            this.MouseUp += new MouseEventHandler(OpaqueLayer_MouseUp);
        }

        public OpaqueLayer(XElement configXml, string time = "", string span="",bool isgroup=false)
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            _time = time;
            _span = span;
            _isgroup = isgroup;
            ConfigXML = configXml;
            this.MouseUp += new MouseEventHandler(OpaqueLayer_MouseUp);
        }
        void OpaqueLayer_MouseUp(object sender, MouseEventArgs e)
        {
            this.Invalidate();
        }
        /// <summary>
        /// Adds an extended window style to the handle; because it is applied through CreateParams,
        /// it takes effect only when the handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00000020; //WS_EX_TRANSPARENT 
                return cp;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);
            // If a named element is missing from ConfigXML, Element returns null and the following
            // Attribute call throws during painting.
            if (ConfigXML == null)
                return;

            // Colour choice: a group panel uses TopPanel colours, a non-group panel with a time
            // uses SplitPanel colours, and one with a blank time uses SelectPanel colours.
            if (!_isgroup)
            {
                if (_time.Trim() != "")
                {
                    // The fill is drawn after the border with the same rectangle, so a fill colour
                    // with alpha decides how much of the border stays visible.
                    e.Graphics.DrawRectangle(new Pen(FamtStringColor(ConfigXML.Element("SplitPanelBorderColor").Attribute("Value").Value),1), new Rectangle(0, 0, this.Size.Width, this.Size.Height));
                    e.Graphics.FillRectangle(new SolidBrush(FamtStringColor(ConfigXML.Element("SplitPanelColor").Attribute("Value").Value)), 0, 0, this.Size.Width, this.Size.Height);
                }
                else
                {
                    e.Graphics.DrawRectangle(new Pen(FamtStringColor(ConfigXML.Element("SelectPanelBorderColor").Attribute("Value").Value), 1), new Rectangle(0, 0, this.Size.Width, this.Size.Height));
                    e.Graphics.FillRectangle(new SolidBrush(FamtStringColor(ConfigXML.Element("SelectPanelColor").Attribute("Value").Value)), 0, 0, this.Size.Width, this.Size.Height);

                }
            }
            else
            {
                e.Graphics.DrawRectangle(new Pen(FamtStringColor(ConfigXML.Element("TopPanelBorderColor").Attribute("Value").Value), 1), new Rectangle(0, 0, this.Size.Width, this.Size.Height));
                e.Graphics.FillRectangle(new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelColor").Attribute("Value").Value)), 0, 0, this.Size.Width, this.Size.Height);


            }

            if (_time == "")
                return;

            // pstopX advances by each measured piece's width so that the next piece starts right
            // after it.
            SizeF sizeTop = new SizeF();
            float pstopX = 0;
            float pstopY = 0;
            string strTime = "";
            switch (_span)
            {
                case "day":
                    if (!_isgroup)
                    {
                        // The text is measured in this font to centre it, but drawn in Arial, so
                        // the centring uses the first font's width.
                        Font fnt = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("BottomFontSize").Attribute("Value").Value));
                        strTime = DateTime.Parse(_time).ToString("dd");
                        sizeTop = e.Graphics.MeasureString(strTime, fnt);
                        // Width / 2 is integer division; for example, Width 41 gives 20, and a
                        // measured width of 16 gives pstopX 12.
                        pstopX = this.Width / 2 - sizeTop.Width / 2;
                        // Places the day number near the bottom; for example, Height 100 and a
                        // text height of 18 give 100 - 22 + 9 = 87.
                        pstopY = this.Height - 22 + sizeTop.Height / 2;
                        fnt = new Font("Arial", Convert.ToInt32(ConfigXML.Element("BottomFontSize").Attribute("Value").Value));
                        e.Graphics.DrawString(DateTime.Parse(_time).ToString("dd"), fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("BottomFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY));
                        sizeTop = e.Graphics.MeasureString(DateTime.Parse(_time).ToString("dd"), fnt);
                        pstopX += (sizeTop.Width);
                    }
                    else
                    {
                        Font fnt = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        // The whole year-month string is measured only for centring; it is then
                        // drawn in four pieces that switch between the two fonts.
                        strTime = DateTime.Parse(_time).ToString("yyyy年MM月");
                        sizeTop = e.Graphics.MeasureString(strTime, fnt);
                        pstopX = this.Width / 2 - sizeTop.Width / 2;
                        // Centres the text on y = 10; for example, a text height of 20 gives
                        // pstopY 0.
                        pstopY = 10 - sizeTop.Height / 2;
                        fnt = new Font("Arial", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        // Digits in Arial are drawn 2 pixels lower than the suffix characters
                        // beside them.
                        e.Graphics.DrawString(DateTime.Parse(_time).ToString("yyyy"), fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY + 2));
                        sizeTop = e.Graphics.MeasureString(DateTime.Parse(_time).ToString("yyyy"), fnt);

                        pstopX += (sizeTop.Width);

                        fnt = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        e.Graphics.DrawString("年", fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY));
                        sizeTop = e.Graphics.MeasureString("年", fnt);
                        pstopX += (sizeTop.Width);

                        fnt = new Font("Arial", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        e.Graphics.DrawString(DateTime.Parse(_time).ToString("MM"), fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY + 2));
                        sizeTop = e.Graphics.MeasureString(DateTime.Parse(_time).ToString("MM"), fnt);
                        pstopX += (sizeTop.Width);

                        fnt = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        e.Graphics.DrawString("月", fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY));
                        sizeTop = e.Graphics.MeasureString("月", fnt);
                        pstopX += (sizeTop.Width);
                    }
                    break;
                case "month":
                    if (!_isgroup)
                    {
                        Font fnt = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("BottomFontSize").Attribute("Value").Value));
                        strTime = DateTime.Parse(_time).ToString("MM");
                        sizeTop = e.Graphics.MeasureString(strTime, fnt);
                        pstopX = this.Width / 2 - sizeTop.Width / 2;
                        // Same bottom placement as the day label, but with an offset of 23 instead
                        // of 22.
                        pstopY = this.Height - 23 + sizeTop.Height / 2;

                        fnt = new Font("Arial", Convert.ToInt32(ConfigXML.Element("BottomFontSize").Attribute("Value").Value));
                        e.Graphics.DrawString(DateTime.Parse(_time).ToString("MM"), fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("BottomFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY));
                        sizeTop = e.Graphics.MeasureString(DateTime.Parse(_time).ToString("MM"), fnt);
                        pstopX += (sizeTop.Width);
                    }
                    else
                    {
                        Font fnt = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        // The group month label is the year plus its suffix, measured whole for
                        // centring and then drawn in two pieces.
                        strTime = DateTime.Parse(_time).ToString("yyyy年");
                        sizeTop = e.Graphics.MeasureString(strTime, fnt);
                        pstopX = this.Width / 2 - sizeTop.Width / 2;
                        pstopY = 10 - sizeTop.Height / 2;
                        fnt = new Font("Arial", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        e.Graphics.DrawString(DateTime.Parse(_time).ToString("yyyy"), fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY + 2));
                        sizeTop = e.Graphics.MeasureString(DateTime.Parse(_time).ToString("yyyy"), fnt);
                        pstopX += (sizeTop.Width);

                        fnt = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                        e.Graphics.DrawString("年", fnt, new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY));
                    }
                    break;
                // Unlike day and month, the year label ignores _isgroup and always uses the
                // TopPanel font size and colour.
                case "year":
                    Font fnt1 = new Font("微软雅黑", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                    strTime = DateTime.Parse(_time).ToString("yyyy");
                    sizeTop = e.Graphics.MeasureString(strTime, fnt1);
                    pstopX = this.Width / 2 - sizeTop.Width / 2;
                    pstopY = 10 - sizeTop.Height / 2;
                    fnt1 = new Font("Arial", Convert.ToInt32(ConfigXML.Element("TopPanelFontSize").Attribute("Value").Value));
                    e.Graphics.DrawString(DateTime.Parse(_time).ToString("yyyy"), fnt1, new SolidBrush(FamtStringColor(ConfigXML.Element("TopPanelFontColor").Attribute("Value").Value)), new PointF(pstopX, pstopY + 2));
                    sizeTop = e.Graphics.MeasureString(DateTime.Parse(_time).ToString("yyyy"), fnt1);
                    pstopX += (sizeTop.Width);
                    break;
            }
        }

        /// <summary>
        /// Parses "r,g,b" or "a,r,g,b" text, or a colour name; for example, "255,0,0" gives red and
        /// "128,0,0,255" gives blue at alpha 128.
        /// </summary>
        private Color FamtStringColor(string strColor)
        {
            string[] arrStemp = strColor.Split(',');
            if (arrStemp.Length > 1)
            {
                if (arrStemp.Length == 3)
                {
                    // Exactly three parts give an opaque RGB colour.
                    return Color.FromArgb(Convert.ToInt32(arrStemp[0]), Convert.ToInt32(arrStemp[1]), Convert.ToInt32(arrStemp[2]));
                }
                else
                {
                    // Any other count above one is read as alpha first, then red, green and blue;
                    // with exactly two parts, index 2 does not exist and an exception is thrown.
                    return Color.FromArgb(Convert.ToInt32(arrStemp[0]), Convert.ToInt32(arrStemp[1]), Convert.ToInt32(arrStemp[2]), Convert.ToInt32(arrStemp[3]));
                }
            }
            else
            {
                // A string with no comma is looked up as a colour name.
                return Color.FromName(strColor);
            }
        }


        /// <summary>
        /// Releases the components container created in InitializeComponent before the base control
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
  this.components = new System.ComponentModel.Container();
  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
}
    }
}
