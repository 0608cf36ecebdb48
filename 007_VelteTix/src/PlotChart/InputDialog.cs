/*
 * Builds a small fixed-size prompt window in code, with a label showing the caller's title, one
 * text box, and confirm and cancel buttons. Each button sets the form's DialogResult to OK or
 * Cancel and then closes the form. A caller that shows the form with ShowDialog can read that
 * result and then fetch the typed text through GetInput.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PlotChart
{
    /// <summary>
    /// 输入框类
    /// </summary>
    public class InputDialog : Form
    {
        private Label Lb_Title;
        private TextBox Tb_Input;
        private Button Bt_Confirm;
        private Button Bt_Cancel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public InputDialog()
        {
            // The parameterless form uses a fixed prompt as the label text. Both constructors
            // build the same controls through InitControl.
            InitControl("请输入：");
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Title">标题</param>
        public InputDialog(string Title)
        {
            InitControl(Title);
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        private void InitControl(string Title)
        {
            this.Lb_Title = new Label();
            this.Tb_Input = new TextBox();
            this.Bt_Confirm = new Button();
            this.Bt_Cancel = new Button();

            // Layout is suspended while the controls are created and positioned and resumed at the
            // end, so they are laid out once rather than after each property change.
            this.SuspendLayout();

            // 
            // Lb_Title
            // 
            this.Lb_Title.AutoSize = true;
            this.Lb_Title.Location = new Point(15, 22);
            this.Lb_Title.Name = "Lb_Title";
            this.Lb_Title.Size = new Size(53, 12);
            this.Lb_Title.TabIndex = 0;
            // AutoSize lets the label grow to fit the caller's title, but the text box keeps its
            // fixed position at x 79.
            this.Lb_Title.Text = Title;
            // 
            // Tb_Input
            // 
            this.Tb_Input.Location = new Point(79, 16);
            this.Tb_Input.Name = "Tb_Input";
            this.Tb_Input.Size = new Size(180, 21);
            this.Tb_Input.TabIndex = 1;
            // 
            // Bt_Confirm
            // 
            this.Bt_Confirm.Location = new Point(65, 54);
            this.Bt_Confirm.Name = "Bt_Confirm";
            this.Bt_Confirm.Size = new Size(75, 23);
            this.Bt_Confirm.TabIndex = 2;
            this.Bt_Confirm.Text = "确定";
            this.Bt_Confirm.UseVisualStyleBackColor = true;
            // The two click handlers are the only places that set DialogResult and close the form.
            this.Bt_Confirm.Click += new EventHandler(Bt_Confirm_Click);
            // 
            // Bt_Cancel
            // 
            this.Bt_Cancel.Location = new Point(158, 54);
            this.Bt_Cancel.Name = "Bt_Cancel";
            this.Bt_Cancel.Size = new Size(75, 23);
            this.Bt_Cancel.TabIndex = 3;
            this.Bt_Cancel.Text = "取消";
            this.Bt_Cancel.UseVisualStyleBackColor = true;
            this.Bt_Cancel.Click += new EventHandler(Bt_Cancel_Click);
            // 
            // InputDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 86);
            // A FixedSingle border with no maximize or minimize box keeps the 292 by 86 client
            // area at its set size.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Controls.Add(this.Bt_Cancel);
            this.Controls.Add(this.Bt_Confirm);
            this.Controls.Add(this.Tb_Input);
            this.Controls.Add(this.Lb_Title);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "输入框";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// 获得输入值
        /// </summary>
        /// <returns>输入值</returns>
        public string GetInput()
        {
            // Returns the text box content as it stands without looking at DialogResult, so text
            // typed before Cancel is returned too.
            return this.Tb_Input.Text;
        }

        /// <summary>
        /// 确定按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Confirm_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so that a ShowDialog call returns OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 取消按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Cancel_Click(object sender, EventArgs e)
        {
            // Same as confirm, but a ShowDialog call returns Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
