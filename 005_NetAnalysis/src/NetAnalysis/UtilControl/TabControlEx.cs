using System.Drawing;
using System.Windows.Forms;

namespace NetAnalysis.UtilControl
{
    /// <summary>
    /// A TabControl that draws its own tabs: BaseColor fills them (the selected one lighter),
    /// BorderColor outlines them. ArrowColor is the colour meant for the tab strip's scroll
    /// arrows, which the system draws; it is held only.
    /// </summary>
    public class TabControlEx : TabControl
    {
        public TabControlEx()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public Color ArrowColor { get; set; } = Color.Black;
        public Color BaseColor { get; set; } = SystemColors.Control;
        public Color BorderColor { get; set; } = SystemColors.ControlDark;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle r = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            using (Brush back = new SolidBrush(selected ? ControlPaint.Light(BaseColor) : BaseColor))
            using (Pen border = new Pen(BorderColor))
            {
                e.Graphics.FillRectangle(back, r);
                e.Graphics.DrawRectangle(border, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, r, TabPages[e.Index].ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }
}
