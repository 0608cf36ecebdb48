/*
 * Lets the user drag, with the left button, any child whose Tag is the string "true" sideways, or
 * pull its left or right edge to resize it. InitMouse wires three handlers: MouseDown picks a mode
 * from where the press landed, MouseMove applies that mode, and MouseUp ends it. mode and downX
 * are one pair for the whole panel, shared by all wired children.
 */
using System.Windows.Forms;

namespace ChartUtil
{
    /// <summary>
    /// 子控件中 Tag 为 "true" 的（拖拽图的选择框）可以用鼠标左右拖动，拖它的左右边缘可改变宽度。
    /// 选择框留在自己的行上，只改变 Left 和 Width；放开鼠标后由选择框自己的 MouseUp 对齐到格子。
    /// </summary>
    public class PanelEx : Panel
    {
        private const int edge = 5;
        private int downX;
        private int mode;//0:无 1:移动 2:拉左边 3:拉右边

        /// <summary>
        /// Call this after the tagged children are in Controls. Each handler is removed before it
        /// is added, so a second call does not subscribe it twice.
        /// </summary>
        public void InitMouse()
        {
            foreach (Control c in this.Controls)
            {
                if (!"true".Equals(c.Tag)) continue;
                c.MouseDown -= Child_MouseDown;
                c.MouseMove -= Child_MouseMove;
                c.MouseUp -= Child_MouseUp;
                c.MouseDown += Child_MouseDown;
                c.MouseMove += Child_MouseMove;
                c.MouseUp += Child_MouseUp;
            }
        }

        private int HitMode(Control c, int x)
        {
            if (x <= edge) return 2;
            if (x >= c.Width - edge) return 3;
            return 1;
        }

        private void Child_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            mode = HitMode((Control)sender, e.X);
            downX = e.X;
        }

        private void Child_MouseMove(object sender, MouseEventArgs e)
        {
            Control c = (Control)sender;
            if (mode == 0 || e.Button != MouseButtons.Left)
            {
                c.Cursor = HitMode(c, e.X) == 1 ? Cursors.SizeAll : Cursors.SizeWE;
                return;
            }
            switch (mode)
            {
                case 1:
                    // e.X is relative to the child, which moves with it, so each event shifts the
                    // child by the offset from the press point. Example: downX 20 and e.X 25 move
                    // it 5 right.
                    c.Left += e.X - downX;
                    break;
                case 2:
                    // The left edge follows the pointer while the right edge stays put, and the
                    // width stays above edge. Example: Width 50 and e.X 10 give Left +10 and Width
                    // 40.
                    if (c.Width - e.X > edge)
                    {
                        c.Left += e.X;
                        c.Width -= e.X;
                    }
                    break;
                case 3:
                    if (e.X > edge) c.Width = e.X;
                    break;
            }
        }

        private void Child_MouseUp(object sender, MouseEventArgs e)
        {
            mode = 0;
        }
    }
}
