namespace VelteTix
{
    partial class SpeedPlot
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeedPlot));
            this.Ms_Command = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_SaveXml = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_SaveImage = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_InsertWord = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddAreas = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddArea = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddLogArea = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddSerie = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddLineSerie = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddColumnSerie = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddPointSerie = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_DataConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.Mi_AddSql = new System.Windows.Forms.ToolStripMenuItem();
            this.Pa_Menu = new System.Windows.Forms.Panel();
            this.Ftc_LayOut = new System.Windows.Forms.TabControl();
            this.Tp_Chart = new System.Windows.Forms.TabPage();
            this.velteTix = new ChartUtil.DrawChart();
            this.panel1 = new System.Windows.Forms.Panel();
            this.holeDayCB = new System.Windows.Forms.CheckBox();
            this.Tv_Tree = new System.Windows.Forms.TreeView();
            this.Pa_Time = new System.Windows.Forms.Panel();
            this.Query_Btn = new ImgButton();
            this.Tp_End = new System.Windows.Forms.DateTimePicker();
            this.Tp_Start = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Tp_Image = new System.Windows.Forms.TabPage();
            this.Is_Image = new ImageShow();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Tr_Tree_Image = new System.Windows.Forms.TreeView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.Tp_End_Image = new System.Windows.Forms.DateTimePicker();
            this.Tp_Start_Image = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Ms_Command.SuspendLayout();
            this.Ftc_LayOut.SuspendLayout();
            this.Tp_Chart.SuspendLayout();
            this.panel1.SuspendLayout();
            this.Pa_Time.SuspendLayout();
            this.Tp_Image.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Ms_Command
            // 
            this.Ms_Command.BackColor = System.Drawing.Color.White;
            this.Ms_Command.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.Mi_Edit,
            this.设置ToolStripMenuItem});
            this.Ms_Command.Location = new System.Drawing.Point(0, 0);
            this.Ms_Command.Name = "Ms_Command";
            this.Ms_Command.Size = new System.Drawing.Size(1183, 24);
            this.Ms_Command.TabIndex = 3;
            this.Ms_Command.Text = "menuStrip1";
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mi_SaveXml,
            this.Mi_SaveImage,
            this.Mi_InsertWord});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.文件ToolStripMenuItem.Text = "文件";
            // 
            // Mi_SaveXml
            // 
            this.Mi_SaveXml.Name = "Mi_SaveXml";
            this.Mi_SaveXml.Size = new System.Drawing.Size(130, 22);
            this.Mi_SaveXml.Text = "保存为XML";
            this.Mi_SaveXml.Click += new System.EventHandler(this.Mi_SaveXml_Click);
            // 
            // Mi_SaveImage
            // 
            this.Mi_SaveImage.Name = "Mi_SaveImage";
            this.Mi_SaveImage.Size = new System.Drawing.Size(130, 22);
            this.Mi_SaveImage.Text = "保存为图片";
            this.Mi_SaveImage.Click += new System.EventHandler(this.Mi_SaveImage_Click);
            // 
            // Mi_InsertWord
            // 
            this.Mi_InsertWord.Name = "Mi_InsertWord";
            this.Mi_InsertWord.Size = new System.Drawing.Size(130, 22);
            this.Mi_InsertWord.Text = "插入Word";
            this.Mi_InsertWord.Click += new System.EventHandler(this.Mi_InsertWord_Click);
            // 
            // Mi_Edit
            // 
            this.Mi_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mi_AddAreas,
            this.Mi_AddSerie});
            this.Mi_Edit.Name = "Mi_Edit";
            this.Mi_Edit.Size = new System.Drawing.Size(41, 20);
            this.Mi_Edit.Text = "编辑";
            // 
            // Mi_AddAreas
            // 
            this.Mi_AddAreas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mi_AddArea,
            this.Mi_AddLogArea});
            this.Mi_AddAreas.Name = "Mi_AddAreas";
            this.Mi_AddAreas.Size = new System.Drawing.Size(118, 22);
            this.Mi_AddAreas.Text = "添加区域";
            // 
            // Mi_AddArea
            // 
            this.Mi_AddArea.Name = "Mi_AddArea";
            this.Mi_AddArea.Size = new System.Drawing.Size(118, 22);
            this.Mi_AddArea.Text = "一般区域";
            this.Mi_AddArea.Click += new System.EventHandler(this.Mi_AddArea_Click_1);
            // 
            // Mi_AddLogArea
            // 
            this.Mi_AddLogArea.Name = "Mi_AddLogArea";
            this.Mi_AddLogArea.Size = new System.Drawing.Size(118, 22);
            this.Mi_AddLogArea.Text = "对数区域";
            this.Mi_AddLogArea.Click += new System.EventHandler(this.Mi_AddLogArea_Click);
            // 
            // Mi_AddSerie
            // 
            this.Mi_AddSerie.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mi_AddLineSerie,
            this.Mi_AddColumnSerie,
            this.Mi_AddPointSerie});
            this.Mi_AddSerie.Name = "Mi_AddSerie";
            this.Mi_AddSerie.Size = new System.Drawing.Size(118, 22);
            this.Mi_AddSerie.Text = "添加序列";
            // 
            // Mi_AddLineSerie
            // 
            this.Mi_AddLineSerie.Name = "Mi_AddLineSerie";
            this.Mi_AddLineSerie.Size = new System.Drawing.Size(94, 22);
            this.Mi_AddLineSerie.Text = "曲线";
            this.Mi_AddLineSerie.Click += new System.EventHandler(this.Mi_AddLineSerie_Click);
            // 
            // Mi_AddColumnSerie
            // 
            this.Mi_AddColumnSerie.Name = "Mi_AddColumnSerie";
            this.Mi_AddColumnSerie.Size = new System.Drawing.Size(94, 22);
            this.Mi_AddColumnSerie.Text = "柱子";
            this.Mi_AddColumnSerie.Click += new System.EventHandler(this.Mi_AddColumnSerie_Click);
            // 
            // Mi_AddPointSerie
            // 
            this.Mi_AddPointSerie.Name = "Mi_AddPointSerie";
            this.Mi_AddPointSerie.Size = new System.Drawing.Size(94, 22);
            this.Mi_AddPointSerie.Text = "散点";
            this.Mi_AddPointSerie.Click += new System.EventHandler(this.Mi_AddPointSerie_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mi_DataConfig,
            this.Mi_AddSql});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.设置ToolStripMenuItem.Text = "配置";
            // 
            // Mi_DataConfig
            // 
            this.Mi_DataConfig.Name = "Mi_DataConfig";
            this.Mi_DataConfig.Size = new System.Drawing.Size(112, 22);
            this.Mi_DataConfig.Text = "数据...";
            this.Mi_DataConfig.Click += new System.EventHandler(this.Mi_DataConfig_Click);
            // 
            // Mi_AddSql
            // 
            this.Mi_AddSql.Name = "Mi_AddSql";
            this.Mi_AddSql.Size = new System.Drawing.Size(112, 22);
            this.Mi_AddSql.Text = "SQL...";
            this.Mi_AddSql.Click += new System.EventHandler(this.Mi_AddSql_Click);
            // 
            // Pa_Menu
            // 
            this.Pa_Menu.BackColor = System.Drawing.Color.White;
            this.Pa_Menu.Dock = System.Windows.Forms.DockStyle.Top;
            this.Pa_Menu.Location = new System.Drawing.Point(0, 24);
            this.Pa_Menu.Name = "Pa_Menu";
            this.Pa_Menu.Size = new System.Drawing.Size(1183, 22);
            this.Pa_Menu.TabIndex = 4;
            // 
            // Ftc_LayOut
            // 
            this.Ftc_LayOut.Controls.Add(this.Tp_Chart);
            this.Ftc_LayOut.Controls.Add(this.Tp_Image);
            this.Ftc_LayOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Ftc_LayOut.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.Ftc_LayOut.Location = new System.Drawing.Point(0, 46);
            this.Ftc_LayOut.Name = "Ftc_LayOut";
            this.Ftc_LayOut.SelectedIndex = 0;
            this.Ftc_LayOut.Size = new System.Drawing.Size(1183, 733);
            this.Ftc_LayOut.TabIndex = 9;
            this.Ftc_LayOut.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.Ftc_LayOut_DrawItem);
            this.Ftc_LayOut.SelectedIndexChanged += new System.EventHandler(this.Ftc_LayOut_SelectedIndexChanged);
            // 
            // Tp_Chart
            // 
            this.Tp_Chart.BackColor = System.Drawing.Color.White;
            this.Tp_Chart.Controls.Add(this.velteTix);
            this.Tp_Chart.Controls.Add(this.panel1);
            this.Tp_Chart.Location = new System.Drawing.Point(4, 21);
            this.Tp_Chart.Name = "Tp_Chart";
            this.Tp_Chart.Padding = new System.Windows.Forms.Padding(3);
            this.Tp_Chart.Size = new System.Drawing.Size(1175, 708);
            this.Tp_Chart.TabIndex = 0;
            this.Tp_Chart.Text = "图形";
            // 
            // velteTix
            // 
            this.velteTix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velteTix.Location = new System.Drawing.Point(3, 3);
            this.velteTix.Name = "velteTix";
            this.velteTix.Size = new System.Drawing.Size(913, 702);
            this.velteTix.TabIndex = 10;
            this.velteTix.ChartMouseClick += new System.Windows.Forms.MouseEventHandler(this.VelteTix_ChartMouseClick);
            this.velteTix.ChartMouseDoubleClick += new System.EventHandler(this.VelteTix_ChartMouseDoubleClick);
            this.velteTix.Load += new System.EventHandler(this.VelteTix_Load);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.holeDayCB);
            this.panel1.Controls.Add(this.Tv_Tree);
            this.panel1.Controls.Add(this.Pa_Time);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(916, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(256, 702);
            this.panel1.TabIndex = 7;
            // 
            // holeDayCB
            // 
            this.holeDayCB.AutoSize = true;
            this.holeDayCB.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.holeDayCB.Location = new System.Drawing.Point(9, 70);
            this.holeDayCB.Name = "holeDayCB";
            this.holeDayCB.Size = new System.Drawing.Size(96, 18);
            this.holeDayCB.TabIndex = 19;
            this.holeDayCB.Text = "是否取整天";
            this.holeDayCB.UseVisualStyleBackColor = true;
            this.holeDayCB.CheckedChanged += new System.EventHandler(this.holeDayCB_CheckedChanged);
            // 
            // Tv_Tree
            // 
            this.Tv_Tree.BackColor = System.Drawing.Color.White;
            this.Tv_Tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Tv_Tree.CheckBoxes = true;
            this.Tv_Tree.Location = new System.Drawing.Point(0, 92);
            this.Tv_Tree.Name = "Tv_Tree";
            this.Tv_Tree.Size = new System.Drawing.Size(256, 580);
            this.Tv_Tree.TabIndex = 18;
            this.Tv_Tree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.Tv_Tree_AfterCheck);
            // 
            // Pa_Time
            // 
            this.Pa_Time.Controls.Add(this.Query_Btn);
            this.Pa_Time.Controls.Add(this.Tp_End);
            this.Pa_Time.Controls.Add(this.Tp_Start);
            this.Pa_Time.Controls.Add(this.label2);
            this.Pa_Time.Controls.Add(this.label1);
            this.Pa_Time.Location = new System.Drawing.Point(0, 0);
            this.Pa_Time.Name = "Pa_Time";
            this.Pa_Time.Size = new System.Drawing.Size(256, 64);
            this.Pa_Time.TabIndex = 5;
            // 
            // Query_Btn
            // 
            this.Query_Btn.BackColor = System.Drawing.Color.White;
            this.Query_Btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Query_Btn.ClickColor = System.Drawing.Color.Transparent;
            this.Query_Btn.FlatAppearance.BorderSize = 0;
            this.Query_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Query_Btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.Query_Btn.HoverColor = System.Drawing.Color.Transparent;
            this.Query_Btn.Image = ((System.Drawing.Image)(resources.GetObject("Query_Btn.Image")));
            this.Query_Btn.Location = new System.Drawing.Point(207, 15);
            this.Query_Btn.Margin = new System.Windows.Forms.Padding(0);
            this.Query_Btn.Name = "Query_Btn";
            this.Query_Btn.NoneColor = System.Drawing.Color.Transparent;
            this.Query_Btn.Size = new System.Drawing.Size(40, 30);
            this.Query_Btn.TabIndex = 6;
            this.Query_Btn.UseVisualStyleBackColor = false;
            this.Query_Btn.Click += new System.EventHandler(this.Query_Btn_Click);
            // 
            // Tp_End
            // 
            this.Tp_End.CustomFormat = "yyyy-MM-dd HH:mm";
            this.Tp_End.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Tp_End.Location = new System.Drawing.Point(79, 33);
            this.Tp_End.Name = "Tp_End";
            this.Tp_End.Size = new System.Drawing.Size(125, 21);
            this.Tp_End.TabIndex = 5;
            this.Tp_End.ValueChanged += new System.EventHandler(this.Tp_End_ValueChanged);
            // 
            // Tp_Start
            // 
            this.Tp_Start.CustomFormat = "yyyy-MM-dd HH:mm";
            this.Tp_Start.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Tp_Start.Location = new System.Drawing.Point(79, 6);
            this.Tp_Start.Name = "Tp_Start";
            this.Tp_Start.Size = new System.Drawing.Size(125, 21);
            this.Tp_Start.TabIndex = 4;
            this.Tp_Start.ValueChanged += new System.EventHandler(this.Tp_Start_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(6, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "结束时间";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(6, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "开始时间";
            // 
            // Tp_Image
            // 
            this.Tp_Image.BackColor = System.Drawing.Color.White;
            this.Tp_Image.Controls.Add(this.Is_Image);
            this.Tp_Image.Controls.Add(this.panel2);
            this.Tp_Image.Location = new System.Drawing.Point(4, 21);
            this.Tp_Image.Name = "Tp_Image";
            this.Tp_Image.Padding = new System.Windows.Forms.Padding(3);
            this.Tp_Image.Size = new System.Drawing.Size(1175, 708);
            this.Tp_Image.TabIndex = 1;
            this.Tp_Image.Text = "图片";
            // 
            // Is_Image
            // 
            this.Is_Image.BackColor = System.Drawing.Color.White;
            this.Is_Image.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Is_Image.InfoXml = null;
            this.Is_Image.Location = new System.Drawing.Point(3, 3);
            this.Is_Image.Name = "Is_Image";
            this.Is_Image.Size = new System.Drawing.Size(961, 702);
            this.Is_Image.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Tr_Tree_Image);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(964, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(208, 702);
            this.panel2.TabIndex = 0;
            // 
            // Tr_Tree_Image
            // 
            this.Tr_Tree_Image.BackColor = System.Drawing.Color.White;
            this.Tr_Tree_Image.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Tr_Tree_Image.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tr_Tree_Image.Location = new System.Drawing.Point(0, 64);
            this.Tr_Tree_Image.Name = "Tr_Tree_Image";
            this.Tr_Tree_Image.Size = new System.Drawing.Size(208, 638);
            this.Tr_Tree_Image.TabIndex = 19;
            this.Tr_Tree_Image.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Tr_Tree_Image_AfterSelect);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.Tp_End_Image);
            this.panel3.Controls.Add(this.Tp_Start_Image);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(208, 64);
            this.panel3.TabIndex = 6;
            // 
            // Tp_End_Image
            // 
            this.Tp_End_Image.Location = new System.Drawing.Point(79, 33);
            this.Tp_End_Image.Name = "Tp_End_Image";
            this.Tp_End_Image.Size = new System.Drawing.Size(118, 21);
            this.Tp_End_Image.TabIndex = 5;
            // 
            // Tp_Start_Image
            // 
            this.Tp_Start_Image.Location = new System.Drawing.Point(79, 6);
            this.Tp_Start_Image.Name = "Tp_Start_Image";
            this.Tp_Start_Image.Size = new System.Drawing.Size(118, 21);
            this.Tp_Start_Image.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(6, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "结束时间";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(6, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 15);
            this.label4.TabIndex = 0;
            this.label4.Text = "开始时间";
            // 
            // SpeedPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Ftc_LayOut);
            this.Controls.Add(this.Pa_Menu);
            this.Controls.Add(this.Ms_Command);
            this.Name = "SpeedPlot";
            this.Size = new System.Drawing.Size(1183, 779);
            this.Ms_Command.ResumeLayout(false);
            this.Ms_Command.PerformLayout();
            this.Ftc_LayOut.ResumeLayout(false);
            this.Tp_Chart.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.Pa_Time.ResumeLayout(false);
            this.Pa_Time.PerformLayout();
            this.Tp_Image.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip Ms_Command;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Mi_SaveXml;
        private System.Windows.Forms.ToolStripMenuItem Mi_SaveImage;
        private System.Windows.Forms.ToolStripMenuItem Mi_Edit;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddAreas;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddArea;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddLogArea;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddSerie;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddLineSerie;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddColumnSerie;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddPointSerie;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Mi_DataConfig;
        private System.Windows.Forms.ToolStripMenuItem Mi_AddSql;
        private System.Windows.Forms.Panel Pa_Menu;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel Pa_Time;
        private System.Windows.Forms.DateTimePicker Tp_Start;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView Tv_Tree;
        private System.Windows.Forms.ToolStripMenuItem Mi_InsertWord;


        /// <summary>
        /// 插入Word文档事件
        /// </summary>
        public event System.EventHandler InsertWord;

        private System.Windows.Forms.TabPage Tp_Chart;
        private System.Windows.Forms.TabPage Tp_Image;

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DateTimePicker Tp_End_Image;
        private System.Windows.Forms.DateTimePicker Tp_Start_Image;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TreeView Tr_Tree_Image;

        private ImageShow Is_Image;
        private System.Windows.Forms.DateTimePicker Tp_End;
        private System.Windows.Forms.TabControl Ftc_LayOut;
        private ImgButton Query_Btn;
        private System.Windows.Forms.CheckBox holeDayCB;
        private ChartUtil.DrawChart velteTix;
        

     }
}
