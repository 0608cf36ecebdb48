/*
 * Owner-draws a WinForms tree view with a background colour and bottom rule per level, arrow
 * images on expanded or collapsible nodes, dash-prefixed text and checkbox images on deep leaves.
 * OnDrawNode does all painting. OnMouseMove also calls it directly, redrawing the previously
 * hovered row and nearby rows as Default and the row under the pointer as Hot. Drawing a node as
 * Hot reads a "Tip" column from the node's DataRow Tag and shows it on the tooltipLabel of the
 * DrawingDataTree passed to setDrawingDataTree, so that call must come before hovering.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Windows.Forms.Integration;

namespace DataViewClient
{
    public class BaseTreeView : TreeView
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        Color drawTextColor = Color.FromArgb(90, 90, 90);
        DrawingDataTree ddt_main = null;
        /// <summary>
        /// Left edge of the most recently drawn node at each level, written just before that node's
        /// text is placed; level 0 stays 0 until a root is drawn.
        /// </summary>
        int nodeLevel0Left = 0;
        int nodeLevel1Left = 0;
        int nodeLevel2Left = 0;
        int nodeLevel3Left = 0;

        /// <summary>
        /// Bottom rule pens for levels 0 to 3; deeper nodes get no rule.
        /// </summary>
        Pen line0 = new Pen(Color.FromArgb(74, 151, 209), 1);
        Pen line1 = new Pen(Color.FromArgb(56, 124, 191), 1);
        Pen line2 = new Pen(Color.FromArgb(120, 120, 120), 1);
        Pen line3 = new Pen(Color.FromArgb(150, 150, 150), 1);

        /// <summary>
        /// Node last drawn as Hot by OnMouseMove, so it can be repainted as Default when the
        /// pointer leaves it.
        /// </summary>
        private TreeNode currentNode = null;
        /// 
        /// Required designer variable.
        /// 
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// OwnerDrawAll makes OnDrawNode paint every row. The y offsets it uses (+5 text, +6
        /// checkbox, +9 arrow) fit the 30-pixel ItemHeight.
        /// </summary>
        public BaseTreeView()
        {
            InitializeComponent();
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            FullRowSelect = true;
            ItemHeight = 30;
            HotTracking = true;
            ShowLines = true;
            CheckBoxes = true;
            ShowNodeToolTips = true;
        }

        /// <summary>
        /// Supplies the tree whose tooltipLabel is shown or hidden when a node is drawn Hot.
        /// </summary>
        public void setDrawingDataTree(DrawingDataTree ddt)
        {
            this.ddt_main = ddt;
        }
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            int level = e.Node.Level;

            // Subtracted from Bounds.X so the arrow x becomes Bounds.X - Level*Indent + 345, which
            // is the same for every level when Bounds.X grows by Indent per level.
            int indent = e.Node.Level * this.Indent;
            // Child rows whose bounds report Y of 0 are not painted; a root in the top row still
            // is.
            if (e.Node.Bounds.Y == 0 && level > 0) return;
            // This colour applies to level 0 and to levels above 3.
            SolidBrush brush = new SolidBrush(Color.FromArgb(42, 101, 164));
            if (level == 1)
            {
                brush = new SolidBrush(Color.FromArgb(74, 151, 209));
            }
            if (level == 2)
            {
                brush = new SolidBrush(Color.FromArgb(200, 200, 200));
            }
            if (level == 3)
            {
                brush = new SolidBrush(Color.FromArgb(220, 220, 220));
            }
            // The fill starts one pixel down, so the top pixel row of each row keeps whatever was
            // drawn there before.
            e.Graphics.FillRectangle(brush, e.Bounds.X, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height - 1);
            if (level == 0)
            {
                // Each of these rules runs along the bottom edge of the row's full bounds.
                e.Graphics.DrawLine(line0, e.Bounds.X, e.Bounds.Y + e.Bounds.Height, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height);
            }
            if (level == 1)
            {
                e.Graphics.DrawLine(line1, e.Bounds.X, e.Bounds.Y + e.Bounds.Height, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height);
            }
            if (level == 2)
            {
                e.Graphics.DrawLine(line2, e.Bounds.X, e.Bounds.Y + e.Bounds.Height, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height);
            }
            if (level == 3)
            {
                e.Graphics.DrawLine(line3, e.Bounds.X, e.Bounds.Y + e.Bounds.Height, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height);
            }

            int offset = 45;
            // Expanded nodes get an arrow whether or not they have children; collapsed nodes get
            // one only when they have children. In both sets, level 0 and levels 3 and up share
            // the third image.
            if (e.Node.IsExpanded)
            {
                if (level == 1)
                {
                    e.Graphics.DrawImage(NetAnalysis.Properties.Resources.绘图软件_菜单栏_下箭头2, e.Node.Bounds.X - indent + 300 + offset, e.Node.Bounds.Y + 9, 9, 9);
                }
                else if (level == 2)
                {
                    e.Graphics.DrawImage(NetAnalysis.Properties.Resources.绘图软件_菜单栏_下箭头1, e.Node.Bounds.X - indent + 300 + offset, e.Node.Bounds.Y + 9, 9, 9);
                }
                else
                {
                    e.Graphics.DrawImage(NetAnalysis.Properties.Resources.绘图软件_菜单栏_下箭头3, e.Node.Bounds.X - indent + 300 + offset, e.Node.Bounds.Y + 9, 9, 9);
                }

            }
            else if (!e.Node.IsExpanded && e.Node.Nodes.Count > 0)
            {
                if (level == 1)
                {
                    e.Graphics.DrawImage(NetAnalysis.Properties.Resources.绘图软件_菜单栏_上箭头2, e.Node.Bounds.X - indent + 300 + offset, e.Node.Bounds.Y + 9, 9, 9);
                }
                else if (level == 2)
                {
                    e.Graphics.DrawImage(NetAnalysis.Properties.Resources.绘图软件_菜单栏_上箭头1, e.Node.Bounds.X - indent + 300 + offset, e.Node.Bounds.Y + 9, 9, 9);
                }
                else
                {
                    e.Graphics.DrawImage(NetAnalysis.Properties.Resources.绘图软件_菜单栏_上箭头3, e.Node.Bounds.X - indent + 300 + offset, e.Node.Bounds.Y + 9, 9, 9);
                }

            }

            Font font = new Font("Arial", 9, FontStyle.Regular);
            Brush fontColor = new SolidBrush(drawTextColor);
            // Levels 0 and 1 use near-white text on their darker fills; deeper levels use gray.
            if (level < 2)
            {
                fontColor = new SolidBrush(Color.FromArgb(250, 250, 250));
            }
            else
            {
                fontColor = new SolidBrush(Color.FromArgb(90, 90, 90));
            }
            string text = e.Node.Text.Trim();
            int indentFix = 55;
            if (level == 0)
            {
                text = "| - -" + text;
                nodeLevel0Left = e.Node.Bounds.Left;
                e.Graphics.DrawString(text, font, fontColor, e.Node.Bounds.Left + 5 + indentFix, e.Node.Bounds.Top + 5);
            }
            else if (level == 1)
            {
                text = "| - - - -" + text;
                nodeLevel1Left = e.Node.Bounds.Left;

                // The subtraction cancels the node's own left edge. With a last root left of 19,
                // the text x is 19 + 5 + 55 = 79 at every level, so depth shows only through the
                // dash prefix.
                e.Graphics.DrawString(text, font, fontColor, e.Node.Bounds.Left + 5 + indentFix - (nodeLevel1Left - nodeLevel0Left), e.Node.Bounds.Top + 5);
            }
            else if (level == 2)
            {
                text = "| - - - - - -" + text;
                nodeLevel2Left = e.Node.Bounds.Left;
                e.Graphics.DrawString(text, font, fontColor, e.Node.Bounds.Left + 5 + indentFix - (nodeLevel2Left - nodeLevel0Left), e.Node.Bounds.Top + 5);
            }
            else
            {
                text = "| - - - - - - - -" + text;
                nodeLevel3Left = e.Node.Bounds.Left;
                e.Graphics.DrawString(text, font, fontColor, e.Node.Bounds.Left + 5 + indentFix - (nodeLevel3Left - nodeLevel0Left), e.Node.Bounds.Top + 5);
            }
            TreeNode curNode = e.Node;
            int nodeX = curNode.Bounds.X;
            Boolean curNodeIsLeaf = false; ;
            if (curNode.FirstNode == null) curNodeIsLeaf = true;
            // Checkbox images are drawn only for leaves at level 2 or deeper, 16 pixels left of
            // the node bounds, and show the checked image when Checked is true.
            if (level > 1)
            {

                if (this.CheckBoxes)
                {

                    if (curNodeIsLeaf)
                    {
                        Rectangle checkArea = new Rectangle(curNode.Bounds.X - 14, curNode.Bounds.Y, 14, 14);
                        using (Bitmap checkImg = new Bitmap(curNode.Checked ? NetAnalysis.Properties.Resources.CheckBox_Check_Drawing : NetAnalysis.Properties.Resources.CheckBox_Drawing))
                        {
                            e.Graphics.DrawImage(checkImg, e.Node.Bounds.X - 16, e.Node.Bounds.Y + 6);
                            nodeX = nodeX - 14 - 3;
                        }
                    }
                }
            }
            // Runs only when the state is exactly Hot, as OnMouseMove passes it.
            if (e.State == TreeNodeStates.Hot)
            {
                // Tag must be a DataRow with a "Tip" column; otherwise the cast or lookup throws.
                String tooltip = ((DataRow)e.Node.Tag)["Tip"].ToString().Trim();
                if (tooltip.Length > 0)
                {

                    string text1 = tooltip;
                    // The label is placed 72 pixels left of and 15 pixels above the node's bounds.
                    this.ddt_main.tooltipLabel.Visible = true;
                    this.ddt_main.tooltipLabel.Text = tooltip;
                    this.ddt_main.tooltipLabel.Left = e.Node.Bounds.X - 72;
                    this.ddt_main.tooltipLabel.Top = e.Node.Bounds.Y - 15;
                }
                else
                {
                    // An empty or whitespace tip hides the label.
                    this.ddt_main.tooltipLabel.Visible = false;
                }

            }
        }


        /// <summary>
        /// GetNodeAt returns null over empty space, which clears the selection.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            TreeNode n = this.GetNodeAt(e.Location);
            this.SelectedNode = n;
        }
        /// <summary>
        /// Does its own hover repaint, independent of the framework's hot tracking, using a
        /// Graphics created here and disposed at the end.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TreeNode n = this.GetNodeAt(e.Location);
            Graphics g = this.CreateGraphics();
            // Repaints only when the pointer moves to a different node or to no node.
            if (currentNode != n)
            {
                if (currentNode != null)
                {

                    // Rectangles start at x 0 and span the control width, so the whole row is
                    // repainted.
                    this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode, new Rectangle(0, currentNode.Bounds.Y, this.Width, currentNode.Bounds.Height), TreeNodeStates.Default));
                    // With a previous sibling, the row above currentNode may be that sibling or
                    // its last child, last grandchild, or last great-grandchild, so up to four
                    // such rows are redrawn. Without one, the row above is the parent.
                    if (currentNode.PrevNode != null)
                    {
                        this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode.PrevNode, new Rectangle(0, currentNode.PrevNode.Bounds.Y, this.Width, currentNode.PrevNode.Bounds.Height), TreeNodeStates.Default));

                        if (currentNode.PrevNode.LastNode != null)
                        {
                            this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode.PrevNode.LastNode, new Rectangle(0, currentNode.PrevNode.LastNode.Bounds.Y, this.Width, currentNode.PrevNode.LastNode.Bounds.Height), TreeNodeStates.Default));
                            if (currentNode.PrevNode.LastNode.LastNode != null)
                            {
                                this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode.PrevNode.LastNode.LastNode, new Rectangle(0, currentNode.PrevNode.LastNode.LastNode.Bounds.Y, this.Width, currentNode.PrevNode.LastNode.LastNode.Bounds.Height), TreeNodeStates.Default));
                                if (currentNode.PrevNode.LastNode.LastNode.LastNode != null)
                                {
                                    this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode.PrevNode.LastNode.LastNode.LastNode, new Rectangle(0, currentNode.PrevNode.LastNode.LastNode.LastNode.Bounds.Y, this.Width, currentNode.PrevNode.LastNode.LastNode.LastNode.Bounds.Height), TreeNodeStates.Default));
                                }
                            }
                        }

                    }
                    else if (currentNode.Parent != null)
                    {
                        this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode.Parent, new Rectangle(0, currentNode.Parent.Bounds.Y, this.Width, currentNode.Parent.Bounds.Height), TreeNodeStates.Default));
                    }
                }
                // Only the newly entered node is drawn Hot, which updates the tooltip label.
                if (n != null) this.OnDrawNode(new DrawTreeNodeEventArgs(g, n, new Rectangle(0, n.Bounds.Y, this.Width, n.Bounds.Height), TreeNodeStates.Hot));
            }
            // Stored even when null, so leaving all nodes causes a Default repaint next time the
            // pointer enters one.
            currentNode = n;
            g.Dispose();
        }

        /// 
        /// Clean up any resources being used.
        /// 
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal; the base TreeView is always
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// 
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseTreeView
            // 
            this.ResumeLayout(false);

        }
        #endregion
    }
}
