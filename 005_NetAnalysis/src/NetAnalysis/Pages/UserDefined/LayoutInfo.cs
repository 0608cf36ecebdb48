/*
 * Holds a rectangle for a layout entry, together with the entry's own id and the id of the drawing
 * document it belongs to.
 */
using System;
using System.Windows;

namespace NetAnalysis.Pages.UserDefined
{
    public class LayoutInfo
    {
        ///<summary>数据库ID</summary>
        private Int32 layoutId;
        public Int32 id
        {
            get { return layoutId; }
            set { layoutId = value; }
        }

        private Int32 drawingId;
        ///<summary>绘图文档ID</summary>
        public Int32 drawID
        {
            get { return drawingId; }
            set { drawingId = value; }
        }


        ///<summary>矩阵</summary>
        private Rect bounds;
        /// <summary>
        /// Rect is a value type, so the getter returns a copy; to change the bounds, assign a whole
        /// Rect back through the setter.
        /// </summary>
        public Rect rc
        {
            get { return bounds; }
            set { bounds = value; }
        }
    }
}
