namespace VelteTix
{
    partial class SetData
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Bt_Delete = new System.Windows.Forms.Button();
            this.Bt_ReSet = new System.Windows.Forms.Button();
            this.Bt_Close = new System.Windows.Forms.Button();
            this.Bt_Save = new System.Windows.Forms.Button();
            this.Lb_Datas = new System.Windows.Forms.ListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Tb_Note = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.Tb_SqlContent = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.Bt_Update = new System.Windows.Forms.Button();
            this.Bt_Add = new System.Windows.Forms.Button();
            this.Gv_Colunm = new System.Windows.Forms.DataGridView();
            this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Axis = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Format = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.BadData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Log = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Gv_Colunm)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Bt_Delete);
            this.panel1.Controls.Add(this.Bt_ReSet);
            this.panel1.Controls.Add(this.Bt_Close);
            this.panel1.Controls.Add(this.Bt_Save);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 524);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 42);
            this.panel1.TabIndex = 1;
            // 
            // Bt_Delete
            // 
            this.Bt_Delete.Location = new System.Drawing.Point(295, 11);
            this.Bt_Delete.Name = "Bt_Delete";
            this.Bt_Delete.Size = new System.Drawing.Size(75, 23);
            this.Bt_Delete.TabIndex = 4;
            this.Bt_Delete.Text = "删除";
            this.Bt_Delete.UseVisualStyleBackColor = true;
            this.Bt_Delete.Click += new System.EventHandler(this.Bt_Delete_Click);
            // 
            // Bt_ReSet
            // 
            this.Bt_ReSet.Location = new System.Drawing.Point(419, 11);
            this.Bt_ReSet.Name = "Bt_ReSet";
            this.Bt_ReSet.Size = new System.Drawing.Size(75, 23);
            this.Bt_ReSet.TabIndex = 3;
            this.Bt_ReSet.Text = "重置";
            this.Bt_ReSet.UseVisualStyleBackColor = true;
            this.Bt_ReSet.Click += new System.EventHandler(this.Bt_ReSet_Click);
            // 
            // Bt_Close
            // 
            this.Bt_Close.Location = new System.Drawing.Point(543, 11);
            this.Bt_Close.Name = "Bt_Close";
            this.Bt_Close.Size = new System.Drawing.Size(75, 23);
            this.Bt_Close.TabIndex = 2;
            this.Bt_Close.Text = "关闭";
            this.Bt_Close.UseVisualStyleBackColor = true;
            this.Bt_Close.Click += new System.EventHandler(this.Bt_Close_Click);
            // 
            // Bt_Save
            // 
            this.Bt_Save.Location = new System.Drawing.Point(171, 11);
            this.Bt_Save.Name = "Bt_Save";
            this.Bt_Save.Size = new System.Drawing.Size(75, 23);
            this.Bt_Save.TabIndex = 1;
            this.Bt_Save.Text = "保存";
            this.Bt_Save.UseVisualStyleBackColor = true;
            this.Bt_Save.Click += new System.EventHandler(this.Bt_Save_Click);
            // 
            // Lb_Datas
            // 
            this.Lb_Datas.Dock = System.Windows.Forms.DockStyle.Left;
            this.Lb_Datas.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Lb_Datas.FormattingEnabled = true;
            this.Lb_Datas.Location = new System.Drawing.Point(0, 0);
            this.Lb_Datas.Name = "Lb_Datas";
            this.Lb_Datas.Size = new System.Drawing.Size(125, 524);
            this.Lb_Datas.TabIndex = 0;
            this.Lb_Datas.SelectedIndexChanged += new System.EventHandler(this.Lb_Datas_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Tb_Note);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(125, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(667, 31);
            this.panel2.TabIndex = 2;
            // 
            // Tb_Note
            // 
            this.Tb_Note.Location = new System.Drawing.Point(64, 5);
            this.Tb_Note.Name = "Tb_Note";
            this.Tb_Note.Size = new System.Drawing.Size(150, 21);
            this.Tb_Note.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "别名：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.richTextBox1);
            this.panel3.Controls.Add(this.Tb_SqlContent);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(125, 31);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(667, 206);
            this.panel3.TabIndex = 3;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.ForeColor = System.Drawing.Color.Red;
            this.richTextBox1.Location = new System.Drawing.Point(581, 3);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(74, 200);
            this.richTextBox1.TabIndex = 5;
            this.richTextBox1.Text = "\n索引 “ ”\n\n单引号‘ ’";
            // 
            // Tb_SqlContent
            // 
            this.Tb_SqlContent.Location = new System.Drawing.Point(64, 3);
            this.Tb_SqlContent.Name = "Tb_SqlContent";
            this.Tb_SqlContent.Size = new System.Drawing.Size(509, 200);
            this.Tb_SqlContent.TabIndex = 4;
            this.Tb_SqlContent.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "SQL ：";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.Bt_Update);
            this.panel4.Controls.Add(this.Bt_Add);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(125, 237);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(667, 40);
            this.panel4.TabIndex = 5;
            // 
            // Bt_Update
            // 
            this.Bt_Update.Location = new System.Drawing.Point(327, 9);
            this.Bt_Update.Name = "Bt_Update";
            this.Bt_Update.Size = new System.Drawing.Size(75, 23);
            this.Bt_Update.TabIndex = 1;
            this.Bt_Update.Text = "修改";
            this.Bt_Update.UseVisualStyleBackColor = true;
            this.Bt_Update.Click += new System.EventHandler(this.Bt_Update_Click);
            // 
            // Bt_Add
            // 
            this.Bt_Add.Location = new System.Drawing.Point(246, 9);
            this.Bt_Add.Name = "Bt_Add";
            this.Bt_Add.Size = new System.Drawing.Size(75, 23);
            this.Bt_Add.TabIndex = 0;
            this.Bt_Add.Text = "添加";
            this.Bt_Add.UseVisualStyleBackColor = true;
            this.Bt_Add.Click += new System.EventHandler(this.Bt_Add_Click);
            // 
            // Gv_Colunm
            // 
            this.Gv_Colunm.AllowUserToAddRows = false;
            this.Gv_Colunm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Gv_Colunm.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FieldName,
            this.Axis,
            this.Format,
            this.BadData,
            this.Log});
            this.Gv_Colunm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Gv_Colunm.Location = new System.Drawing.Point(125, 277);
            this.Gv_Colunm.Name = "Gv_Colunm";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Gv_Colunm.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Gv_Colunm.RowTemplate.Height = 23;
            this.Gv_Colunm.Size = new System.Drawing.Size(667, 247);
            this.Gv_Colunm.TabIndex = 6;
            // 
            // FieldName
            // 
            this.FieldName.HeaderText = "字段名称";
            this.FieldName.Name = "FieldName";
            this.FieldName.ReadOnly = true;
            this.FieldName.Width = 130;
            // 
            // Axis
            // 
            this.Axis.HeaderText = "作为x轴";
            this.Axis.Name = "Axis";
            // 
            // Format
            // 
            this.Format.HeaderText = "数据格式";
            this.Format.Items.AddRange(new object[] {
            "Double",
            "yyyyMMdd",
            "yyyyMMddHH",
            "yyyyMMddHHmm",
            "yyyyMMddHHmmss"});
            this.Format.Name = "Format";
            this.Format.Width = 150;
            // 
            // BadData
            // 
            this.BadData.HeaderText = "坏值标示";
            this.BadData.Name = "BadData";
            this.BadData.Width = 150;
            // 
            // Log
            // 
            this.Log.HeaderText = "是否对数";
            this.Log.Name = "Log";
            this.Log.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Log.Width = 90;
            // 
            // SetData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.Gv_Colunm);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.Lb_Datas);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetData";
            this.Text = "设置数据";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Gv_Colunm)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListBox Lb_Datas;
        private System.Windows.Forms.Button Bt_Save;
        private System.Windows.Forms.Button Bt_Close;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Tb_Note;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox Tb_SqlContent;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button Bt_Update;
        private System.Windows.Forms.Button Bt_Add;
        private System.Windows.Forms.DataGridView Gv_Colunm;
        private System.Windows.Forms.Button Bt_ReSet;
        private System.Windows.Forms.Button Bt_Delete;
        private System.Windows.Forms.DataGridViewTextBoxColumn FieldName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Axis;
        private System.Windows.Forms.DataGridViewComboBoxColumn Format;
        private System.Windows.Forms.DataGridViewTextBoxColumn BadData;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Log;
    }
}
