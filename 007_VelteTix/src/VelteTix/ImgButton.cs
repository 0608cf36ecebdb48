using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelteTix
{
    /// <summary>
    /// 图片按钮: a Button whose back colour follows the mouse: HoverColor while the pointer is
    /// over it, ClickColor while it is pressed, NoneColor otherwise.
    /// </summary>
    public class ImgButton : Button
    {
        public Color ClickColor { get; set; }
        public Color HoverColor { get; set; }
        public Color NoneColor { get; set; }

        public ImgButton()
        {
            // The designer gives the three colours as Transparent.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            BackColor = HoverColor;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            BackColor = NoneColor;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            BackColor = ClickColor;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            BackColor = ClientRectangle.Contains(e.Location) ? HoverColor : NoneColor;
        }
    }
}
