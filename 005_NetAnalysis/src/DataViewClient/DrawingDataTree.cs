/*
 * Borderless form hosting the data tree view; on load it hands itself to the tree and installs an
 * application-wide filter that swallows mouse-wheel messages until disposal. Leaving either the
 * tree or the form hides the shared tooltip label.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DataViewClient;

namespace DataViewClient
{
    public partial class DrawingDataTree : Form, IMessageFilter
    {
        public DrawingDataTree()
        {
            InitializeComponent();
            // Pairs with the Load registration; without it the disposed form would stay in the
            // filter list and keep dropping messages.
            Disposed += (s, a) => System.Windows.Forms.Application.RemoveMessageFilter(this);
        }
        #region -- 메서드 --

        public bool PreFilterMessage(ref Message m)
        {
            // Returning true discards the message for every window in the application, not only
            // this form.
            if (m.Msg == 0x20A)
            {
                return true;
            }
            return false;
        }

        private void DrawingDataTree_Load(object sender, EventArgs e)
        {
            // Registered on Load and removed on dispose, so wheel blocking lasts only while this form exists.
            System.Windows.Forms.Application.AddMessageFilter(this);
            treeView_datas.setDrawingDataTree(this);
        }

        private void treeView_datas_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void DrawingDataTree_MouseLeave(object sender, EventArgs e)
        {
            tooltipLabel.Visible = false;
        }

        private void treeView_datas_MouseLeave(object sender, EventArgs e)
        {
            tooltipLabel.Visible = false;
        }
        #endregion
    }
}
