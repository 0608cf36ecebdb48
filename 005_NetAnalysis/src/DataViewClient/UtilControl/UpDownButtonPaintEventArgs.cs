using System.Drawing;
using System.Windows.Forms;

namespace DataViewClient.UtilControl
{
    /// <summary>
    /// Painting arguments of a tab strip's scroll (up-down) buttons.
    /// </summary>
    public class UpDownButtonPaintEventArgs : PaintEventArgs
    {
        public UpDownButtonPaintEventArgs(Graphics graphics, Rectangle clipRect)
            : base(graphics, clipRect)
        {
        }
    }
}
