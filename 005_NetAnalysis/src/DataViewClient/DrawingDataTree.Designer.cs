namespace DataViewClient
{
    partial class DrawingDataTree
    {
        /// <summary>
        /// Designer에서 필요한 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.tooltipLabel = new System.Windows.Forms.Label();
            this.treeView_datas = new DataViewClient.BaseTreeView();
            this.SuspendLayout();
            // 
            // tooltipLabel
            // 
            this.tooltipLabel.AutoSize = true;
            this.tooltipLabel.BackColor = System.Drawing.SystemColors.Control;
            this.tooltipLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tooltipLabel.Font = new System.Drawing.Font("Arial", 8F);
            this.tooltipLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.tooltipLabel.Location = new System.Drawing.Point(195, 116);
            this.tooltipLabel.Name = "tooltipLabel";
            this.tooltipLabel.Size = new System.Drawing.Size(20, 16);
            this.tooltipLabel.TabIndex = 2;
            this.tooltipLabel.Text = "tip";
            this.tooltipLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tooltipLabel.Visible = false;
            // 
            // treeView_datas
            // 
            this.treeView_datas.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(101)))), ((int)(((byte)(164)))));
            this.treeView_datas.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_datas.CheckBoxes = true;
            this.treeView_datas.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeView_datas.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView_datas.FullRowSelect = true;
            this.treeView_datas.HotTracking = true;
            this.treeView_datas.ItemHeight = 30;
            this.treeView_datas.Location = new System.Drawing.Point(-50, 0);
            this.treeView_datas.Margin = new System.Windows.Forms.Padding(0);
            this.treeView_datas.Name = "treeView_datas";
            this.treeView_datas.ShowNodeToolTips = true;
            this.treeView_datas.Size = new System.Drawing.Size(359, 563);
            this.treeView_datas.TabIndex = 1;
            this.treeView_datas.MouseLeave += new System.EventHandler(this.treeView_datas_MouseLeave);
            this.treeView_datas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView_datas_MouseMove);
            // 
            // DrawingDataTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(329, 563);
            this.Controls.Add(this.tooltipLabel);
            this.Controls.Add(this.treeView_datas);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DrawingDataTree";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DrawingDataTree";
            this.Load += new System.EventHandler(this.DrawingDataTree_Load);
            this.MouseLeave += new System.EventHandler(this.DrawingDataTree_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        public BaseTreeView treeView_datas;
        public System.Windows.Forms.Label tooltipLabel;
    }
}
