/*
 * Draws one text string rotated about the control's centre on a transparent background, and
 * resizes the control to fit the rotated text. Settings arrive through Info, and ApplySetting
 * copies them into private fields; the Text, Font and Angle setters only raise
 * IsNeedMeasureString. The next paint then measures the text, resizes the control through
 * GetWindowSize and draws it. A left-button press over the text shows a highlight box until
 * release. GetAttributesXml and SetAttributesXml move values between the XML element in Tag and
 * Info, so Info must be set before either is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Linq;
using NetAnalysis.Common;

namespace ChartUtil.UtilControl
{
    [Browsable(true)]
    public partial class RotateLabel : UserControl, IPropertyDisplay, IGetChartsInfo
    {
        /// <summary>
        /// 文字
        /// </summary>
        private string _text = "文字";

        /// <summary>
        /// 字体
        /// </summary>
        private Font _font = null;

        /// <summary>
        /// 旋转角度
        /// </summary>
        private float _angle = 0;

        /// <summary>
        /// Set only from Info.CanMove in ApplySetting; the press highlight in RotateLabel_Paint is
        /// drawn only while this is true.
        /// </summary>
        private bool _canMove = false;

        /// <summary>
        /// 设置和获取信息
        /// </summary>
        private LetterInfo _info_;

        /// <summary>
        /// 获取信息
        /// </summary>
        public LetterInfo Info
        {
            // Info must be non-null here, because ApplySetting dereferences it at once; the setter
            // then replaces text, angle, colour, font, the move flag and Tag.
            set
            {
                _info_ = value;
                ApplySetting();
            }
            get
            {
                return _info_;
            }
        }
        /// <summary>
        /// 属性界面显示,当控件选中时，显示控件的属性
        /// </summary>
        private XElement mXml;

        /// <summary>
        /// 获取和设置绘制文字
        /// </summary>
        public override string Text
        {
            // Any setter here changes only the stored value and raises the remeasure flag; nothing
            // is redrawn until the next paint.
            get
            {
                return this._text;
            }
            set
            {
                this._text = value;
                this.IsNeedMeasureString = true;
            }
        }

        /// <summary>
        /// 获取和设置绘制字体
        /// </summary>
        public override Font Font
        {
            // Until a font is assigned, falls back to the inherited control font, so measuring and
            // drawing always get a usable font.
            get
            {
                if (null == this._font)
                {
                    return base.Font;
                }
                return this._font;
            }
            set
            {
                this._font = value;
                this.IsNeedMeasureString = true;
            }
        }

        /// <summary>
        /// 获取和设置绘制的角度
        /// </summary>
        public float Angle
        {
            get
            {
                return this._angle;
            }
            // Stored in degrees and passed as-is to RotateTransform; any value, including negative
            // ones or values over 360, is accepted.
            set
            {
                this._angle = value;
                this.IsNeedMeasureString = true;
            }
        }

        /// <summary>
        /// 获取和设置绘制文字的颜色
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return this._foreColor;
            }
            // Kept in a private field instead of the base property, so setting it does not
            // invalidate the control; the new colour shows on the next paint.
            set
            {
                this._foreColor = value;
            }
        }

        /// <summary>
        /// 文字颜色
        /// </summary>
        private Color _foreColor = Color.Black;

        /// <summary>
        /// 设置透明窗口样式
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // Starts from the base parameters and only ORs one extended-style bit in, so every
                // other style the base class sets is kept.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        /// <summary>
        /// 存储显示文字大小
        /// </summary>
        private SizeF _sf = new SizeF();

        /// <summary>
        /// 用于绘制前后旋转所需的半径
        /// </summary>
        private const int Growth = 1;

        private double sqrt2 = Math.Sqrt(2);

        /// <summary>
        /// 存图像矩阵
        /// </summary>
        private Rectangle _tmpRect = new Rectangle();

        /// <summary>
        /// 判断是否绘制方框
        /// </summary>
        private bool isShowRectangle = false;

        /// <summary>
        /// 获取文本矩形区域
        /// </summary>
        public Rectangle TextRect
        {
            // Built from _tmpRect, which is set on each paint to the measured text size at origin
            // 0,0. For near-vertical angles, width and height are swapped. With a 60x20 text at
            // angle 90 this gives (-1,-1,20,59); at angle 0 it gives (-1,-1,60,19).
            // RotateLabel_MouseDown uses it as the hit area.
            get
            {
                if (this.NeedExchange())
                    return new Rectangle(this._tmpRect.X - Growth, this._tmpRect.Y - Growth, this._tmpRect.Height, this._tmpRect.Width - Growth);
                else
                    return new Rectangle(this._tmpRect.X - Growth, this._tmpRect.Y - Growth, this._tmpRect.Width, this._tmpRect.Height - Growth);
            }
        }

        /// <summary>
        /// 显示文字的未来坐标
        /// </summary>
        public Point FutureLocation = new Point();

        /// <summary>
        /// 判断是否需要重新绘制图像
        /// </summary>
        public bool IsNeedMeasureString = false;

        public RotateLabel()
        {
            // Styles are set before InitializeComponent, so transparency and double buffering are
            // already in place when the designer code sets the size.
            this.SetBackTransparent();
            this.InitializeComponent();
        }

        /// <summary>
        /// The given size is taken as the text box, not the window size. GetWindowSize runs while
        /// the angle is still 0, so 80x24 yields an 80x24 control. The text is not measured again
        /// until Text, Font or Angle is set.
        /// </summary>
        public RotateLabel(Point location, Size size)
        {
            this.SetBackTransparent();
            this.InitializeComponent();

            this.Location = new Point(location.X, location.Y);
            this._sf = new SizeF(size.Width, size.Height);
            this.Size = this.GetWindowSize(this._sf);
        }

        /// <summary>
        /// 设置背景透明
        /// </summary>
        private void SetBackTransparent()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // The alpha-0 back colour is only accepted because SupportsTransparentBackColor was
            // enabled above.
            this.BackColor = Color.FromArgb(0, Color.White);
        }

        /// <summary>
        /// 成员赋值
        /// </summary>
        /// <param name="isSetTag"></param>
        private void ApplySetting(bool isSetTag = true)
        {
            // Text and angle are written to the fields directly, but the Font assignment below
            // goes through the property setter, which raises IsNeedMeasureString; the next paint
            // therefore remeasures for all the new values.
            _text = _info_.Text;
            // float.Parse and bool.Parse throw on malformed strings, so rotateTransform must be
            // numeric and Bold must be "True" or "False" in any letter case.
            _angle = float.Parse(_info_.rotateTransform);
            _foreColor = _info_.ForeColor;
            // When Bold is false, the current font's style is kept with only the bold bit cleared,
            // so italic or underline from the previous font carries over.
            Font = new Font(_info_.Name, (float)_info_.Size, bool.Parse(_info_.Bold) ? FontStyle.Bold : Font.Style & ~FontStyle.Bold);
            _canMove = _info_.CanMove;

            // SetAttributesXml passes false, so the XML element already held in Tag stays in place
            // while it is being edited.
            if (isSetTag)
            {
                this.Tag = _info_.Tag;
            }
        }

        /// <summary>
        /// 调试 输出信息
        /// </summary>
        private void ConsoleShow()
        {
            Console.WriteLine(this.Text + " " + this.Angle + " " + this.ForeColor + " " + this.Font);
        }

        /// <summary>
        /// 判断是否需要交换
        /// </summary>
        /// <returns></returns>
        private bool NeedExchange()
        {
            // Angle is compared as stored, without reducing it modulo 360. So 90 and 270 count as
            // near-vertical, but 450 or -90 do not.
            if ((this.Angle > 45f && this.Angle <= 135f) || (this.Angle > 225f && this.Angle <= 315f))
                return true;
            return false;
        }

        /// <summary>
        /// 获取文字大小
        /// </summary>
        /// <returns></returns>
        private SizeF GetSize()
        {
            Graphics g = null;
            SizeF result = new SizeF();
            try
            {
                g = this.CreateGraphics();
                result = g.MeasureString(this._text, this.Font);

                if ((result.Width % 2) == 1)
                    result.Width += 1;
                if ((result.Height % 2) == 1)
                    result.Height += 1;

                result.Width += 2;
                result.Height += 2;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (null != g)
                {
                    g.Dispose();
                    g = null;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取对角线长度
        /// </summary>
        /// <param name="sf"></param>
        /// <returns></returns>
        private int GetMaxValue(SizeF sf)
        {
            return (int)Math.Sqrt(Math.Pow(sf.Width, 2) + Math.Pow(sf.Height, 2));
        }

        /// <summary>
        /// 获取点坐标偏移值
        /// </summary>
        /// <param name="angle"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private PointF GetPos(float angle, Size size)
        {
            PointF pt = new PointF();
            double myAngle = angle % 360;
            if (myAngle < 0)
            {
                myAngle = 360 - (-angle % 360);
            }
            myAngle = myAngle % 360;
            if (myAngle >= 0 && myAngle < 90)
            {
                myAngle = (0.017453292519943295) * (myAngle % 90);
                pt.X = (float)(size.Height * Math.Sin(myAngle));
                pt.Y = 0;
            }
            else if (myAngle >= 90 && myAngle < 180)//90-180
            {
                myAngle = (0.017453292519943295) * (myAngle % 90);
                pt.X = (float)(size.Width * Math.Sin(myAngle) + size.Height * Math.Cos(myAngle));
                pt.Y = (float)(size.Height * Math.Sin(myAngle));
            }
            else if (myAngle >= 180 && myAngle < 270)//180-270
            {
                myAngle = (0.017453292519943295) * (myAngle % 90);
                pt.X = (float)(size.Width * Math.Cos(myAngle));
                pt.Y = (float)(size.Width * Math.Sin(myAngle) + size.Height * Math.Cos(myAngle));
            }
            else//270-360
            {
                myAngle = (0.017453292519943295) * (myAngle % 90);
                pt.X = 0;
                pt.Y = (float)(size.Width * Math.Cos(myAngle));
            }
            return pt;
        }

        /// <summary>
        /// 获取窗口大小
        /// </summary>
        /// <param name="textSize"></param>
        /// <returns></returns>
        private Size GetWindowSize(SizeF textSize)
        {
            Size mySize = new Size();

            // Reduces the angle into 0..360. For -30, -30 % 360 is -30, so it becomes 360 - 30 =
            // 330.
            double myAngle = this._angle % 360;

            if (myAngle < 0)
            {
                myAngle = 360 - (-this._angle % 360);
            }
            myAngle = myAngle % 360;

            // Each quadrant is reduced to an angle within 0..90. The bounding box of a w×h
            // rectangle is then w·cos+h·sin by w·sin+h·cos, with the two swapped in the odd
            // quadrants. The factor converts degrees to radians (π/180). For 100x20 at 30°: width
            // 86.6+10 → 96, height 50+17.3 → 67.
            if ((myAngle >= 0 && myAngle < 90) || (myAngle >= 180 && myAngle < 270))
            {
                myAngle = (0.017453292519943295) * (myAngle % 90);
                mySize.Height = (int)(textSize.Width * Math.Sin(myAngle) + textSize.Height * Math.Cos(myAngle));
                mySize.Width = (int)(textSize.Width * Math.Cos(myAngle) + textSize.Height * Math.Sin(myAngle));
            }
            else// 90-180// 270-360
            {
                // At 90° the reduced angle is 0, giving width 20 and height 100 for 100x20 text.
                // At 330° (-30°) the reduced angle is 60, which gives the same 96x67 as 30°.
                myAngle = (0.017453292519943295) * (myAngle % 90);
                mySize.Width = (int)(textSize.Width * Math.Sin(myAngle) + textSize.Height * Math.Cos(myAngle));
                mySize.Height = (int)(textSize.Width * Math.Cos(myAngle) + textSize.Height * Math.Sin(myAngle));
            }

            return mySize;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RotateLabel_Paint(object sender, PaintEventArgs e)
        {
            GraphicsPath gp = new GraphicsPath();

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Brush myBrush = null;
            Pen myPen = null;

            try
            {
                // Measuring happens here on the paint Graphics, so it only occurs when the control
                // is painted after Text, Font or Angle changes.
                if (this.IsNeedMeasureString)
                {
                    Graphics graphic = e.Graphics;
                    try
                    {
                        this._sf = graphic.MeasureString(_text, this.Font);

                        // The padding only rounds widths that are exactly odd integers. 57.0
                        // becomes 58 and then 60, while 57.3 just gets +2 to 59.3.
                        if ((this._sf.Width % 2) == 1)
                            this._sf.Width += 1;
                        if ((this._sf.Height % 2) == 1)
                            this._sf.Height += 1;

                        this._sf.Width += 2;
                        this._sf.Height += 2;

                        this.IsNeedMeasureString = false;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                    }

                    // Resizing inside paint changes the control bounds to the rotated bounding
                    // box; the drawing below still centres on the new Size.
                    this.Size = this.GetWindowSize(this._sf);

                }

                // Must be refreshed on every paint, because TextRect and the mouse hit test read
                // it.
                this._tmpRect = new Rectangle(0, 0, (int)this._sf.Width, (int)this._sf.Height);

                Rectangle r = new Rectangle(
                    -(int)(this._sf.Width / 2),
                    -(int)(this._sf.Height / 2),
                    (int)this._sf.Width,
                    (int)this._sf.Height
                    );

                // The origin moves to the control centre before rotating, so the text rectangle r,
                // centred on 0,0, turns about the middle of the control.
                e.Graphics.TranslateTransform((float)Size.Width / 2, (float)Size.Height / 2);

                e.Graphics.RotateTransform(this._angle);
                if (this._canMove && this.isShowRectangle)
                {
                    // The highlight uses the inverse of the text colour. Near-white inverses, such
                    // as for black text, are replaced by a fixed blue, and near-black inverses,
                    // such as for white text, by a fixed orange, so the box keeps contrast.
                    Color color = Color.FromArgb(255, 255 - this._foreColor.R, 255 - this._foreColor.G, 255 - this._foreColor.B);
                    if (color.R > 200 && color.G > 200 && color.B > 200)
                    {
                        color = Color.FromArgb(255, 12, 142, 234);
                    }
                    else if (color.R < 50 && color.G < 50 && color.B < 50)
                    {
                        color = Color.FromArgb(255, 243, 138, 43);
                    }

                    myBrush = new SolidBrush(color);
                    e.Graphics.FillRectangle(myBrush, r);
                    // The fill brush is disposed and nulled here because myBrush is reused for the
                    // text; the finally block then disposes only the second brush.
                    if (null != myBrush)
                    {
                        myBrush.Dispose();
                        myBrush = null;
                    }
                }
                myBrush = new SolidBrush(this.ForeColor);
                // Drawn at minus half the measured size, so the text lands exactly inside r and is
                // centred on the rotation point.
                e.Graphics.DrawString(_text, Font, myBrush, new Point((int)-(this._sf.Width / 2), (int)-(this._sf.Height / 2)));
                e.Graphics.RotateTransform(-this._angle);
                e.Graphics.ResetTransform();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (null != gp)
                {
                    gp.Dispose();
                    gp = null;
                }
                if (null != myBrush)
                {
                    myBrush.Dispose();
                    myBrush = null;
                }
                if (null != myPen)
                {
                    myPen.Dispose();
                    myPen = null;
                }
            }
        }

        /// <summary>
        /// Only a single left click inside TextRect turns the highlight on; Refresh repaints at
        /// once instead of waiting for the next invalidation.
        /// </summary>
        private void RotateLabel_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.isShowRectangle && e.Button == MouseButtons.Left && e.Clicks == 1 && this.TextRect.Contains(new Point(e.X, e.Y)))
            {
                this.isShowRectangle = true;
                this.Refresh();
            }
        }

        private void RotateLabel_MouseUp(object sender, MouseEventArgs e)
        {
            // Any left-button release clears the highlight, wherever the pointer is.
            if (this.isShowRectangle && e.Button == MouseButtons.Left)
            {
                this.isShowRectangle = false;
                this.Refresh();
            }
        }

        /// <summary>
        /// 传入相应结构的信息
        /// 更改string——note的信息
        /// </summary>
        /// <param name="xel">配置文档信息</param>
        /// <param name="string_xel">控件信息</param>
        /// <returns>是否查找到标签</returns>
        private bool ChangeStringNote(XElement xel, ref XElement string_xel)
        {
            // Each child of xel is matched to the template child whose Property equals its own.
            // Its Note is overwritten from the template, and IsPropShow is copied only if the
            // child lacks it. Every child needs Property and Note attributes, and so does each
            // matched template child, since .Value is read without a null check. Children with no
            // match are left as they are.
            XElement tempXel;
            foreach (XElement item in xel.Elements())
            {
                tempXel = XmlCommon.FindChildByPropertyName(string_xel, item.Attribute("Property").Value);
                if (null != tempXel)
                {
                    item.Attribute("Note").Value = tempXel.Attribute("Note").Value;
                    if (!XmlCommon.HasAttribute(item, "IsPropShow") && XmlCommon.HasAttribute(tempXel, "IsPropShow"))
                    {
                        item.Add(tempXel.Attribute("IsPropShow"));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取属性XML
        /// </summary>
        public XElement GetAttributesXml(XElement templete)
        {

            // Tag must hold an XElement; it is normally set from Info.Tag in ApplySetting. The
            // element is edited in place and the same instance is returned.
            ChangeStringNote((XElement)Tag, ref  templete);
            return (XElement)Tag;
        }

        /// <summary>
        /// 应用属性到控件
        /// </summary>
        /// <param name="xml">属性的XML</param>
        public void SetAttributesXml(ref XElement xml)
        {
            // Values are copied into Info by Property name, and names not listed are ignored. Size
            // goes through int.Parse and CanMove through bool.Parse, so bad strings throw before
            // later items are applied. padding is stored in Info, but ApplySetting does not read
            // it.
            foreach (XElement item in xml.Elements())
            {
                switch (item.Attribute("Property").Value.ToString())
                {
                    case "padding"://标签边框大小
                        _info_.padding = item.Attribute("Value").Value;
                        break;
                    case "Text":
                        _info_.Text = item.Attribute("Value").Value;
                        break;
                    case "rotateTransform":
                        _info_.rotateTransform = item.Attribute("Value").Value;
                        break;
                    case "ForeColor":
                        _info_.ForeColor = FxColorConverter.string2Color(item.Attribute("Value").Value, this.ForeColor);
                        break;
                    case "Name":
                        _info_.Name = item.Attribute("Value").Value;
                        break;
                    case "Size":
                        _info_.Size = int.Parse(item.Attribute("Value").Value);
                        break;
                    case "Bold":
                        _info_.Bold = item.Attribute("Value").Value;
                        break;
                    case "CanMove":
                        _info_.CanMove = bool.Parse(item.Attribute("Value").Value);
                        break;
                }
            }
            // Hiding and re-showing the control around ApplySetting makes it repaint with the new
            // settings, measured again through the Font setter.
            this.Visible = false;
            ApplySetting(false);
            this.Visible = true;
        }

        public string GetAreaName()
        {
            // Reads from Info, so it throws if Info was never set or after Dispose has cleared it.
            return _info_.areaName;
        }

        /// <summary>
        /// This method hides the inherited parameterless Dispose rather than overriding it, so only
        /// calls through a RotateLabel-typed reference reach it. base.Dispose(true) then runs the
        /// designer's Dispose(bool), which releases components.
        /// </summary>
        public void Dispose()
        {
            _info_ = null;
            if (null != this._font)
            {
                this._font.Dispose();
            }
            base.Dispose(true);
        }
    }
}
