namespace VelteTix
{
    partial class ImageShow
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageShow));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pb = new System.Windows.Forms.PictureBox();
            this.lpb = new System.Windows.Forms.PictureBox();
            this.rpb = new System.Windows.Forms.PictureBox();
            this.timeLB = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lpb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpb)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.Controls.Add(this.pb, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lpb, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rpb, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.timeLB, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(715, 620);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pb
            // 
            this.pb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb.Location = new System.Drawing.Point(67, 23);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(581, 594);
            this.pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb.TabIndex = 1;
            this.pb.TabStop = false;
            this.pb.Click += new System.EventHandler(this.pb_Click);
            this.pb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pb_MouseMove);
            // 
            // lpb
            // 
            this.lpb.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lpb.Dock = System.Windows.Forms.DockStyle.Left;
            this.lpb.Image = ((System.Drawing.Image)(resources.GetObject("lpb.Image")));
            this.lpb.Location = new System.Drawing.Point(3, 23);
            this.lpb.Name = "lpb";
            this.lpb.Size = new System.Drawing.Size(58, 594);
            this.lpb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.lpb.TabIndex = 2;
            this.lpb.TabStop = false;
            this.lpb.Visible = false;
            this.lpb.Click += new System.EventHandler(this.lpb_Click);
            // 
            // rpb
            // 
            this.rpb.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rpb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpb.Image = ((System.Drawing.Image)(resources.GetObject("rpb.Image")));
            this.rpb.Location = new System.Drawing.Point(654, 23);
            this.rpb.Name = "rpb";
            this.rpb.Size = new System.Drawing.Size(58, 594);
            this.rpb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.rpb.TabIndex = 3;
            this.rpb.TabStop = false;
            this.rpb.Visible = false;
            this.rpb.Click += new System.EventHandler(this.rpb_Click);
            // 
            // timeLB
            // 
            this.timeLB.AutoSize = true;
            this.timeLB.Location = new System.Drawing.Point(67, 0);
            this.timeLB.Name = "timeLB";
            this.timeLB.Size = new System.Drawing.Size(0, 12);
            this.timeLB.TabIndex = 4;
            // 
            // ImageShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ImageShow";
            this.Size = new System.Drawing.Size(715, 620);
            this.SizeChanged += new System.EventHandler(this.ImageShow_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lpb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pb;
        private System.Windows.Forms.PictureBox lpb;
        private System.Windows.Forms.PictureBox rpb;
        private System.Windows.Forms.Label timeLB;

    }
}
