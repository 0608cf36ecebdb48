/*
 * Builds a small fixed-size dialog in code. On OK it hands the trimmed name to the SaveStyleEvent
 * subscribers and then closes with DialogResult.OK. Enter fires OK through AcceptButton, and Esc
 * fires Cancel through CancelButton, which closes without raising the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataViewClient
{
    /// <summary>
    /// Asks for the name a chart style is saved under. OK raises SaveStyleEvent with the trimmed
    /// name as sender and closes; an empty name is refused.
    /// </summary>
    public class SaveNameWnd : Form
    {
        public event EventHandler SaveStyleEvent;

        private TextBox name_tb;
        private Button ok_btn;
        private Button cancel_btn;

        public SaveNameWnd()
        {
            Text = "Save style";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 80);

            Label label = new Label() { Text = "Name:", Location = new Point(10, 14), AutoSize = true };
            name_tb = new TextBox() { Name = "name_tb", Location = new Point(60, 10), Size = new Size(230, 21) };
            ok_btn = new Button() { Name = "ok_btn", Text = "OK", Location = new Point(134, 45), Size = new Size(75, 23) };
            // When the dialog is shown with ShowDialog, the button's DialogResult closes it on its
            // own, so Cancel needs no click handler.
            cancel_btn = new Button() { Name = "cancel_btn", Text = "Cancel", Location = new Point(215, 45), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            ok_btn.Click += new EventHandler(ok_btn_Click);
            Controls.Add(label);
            Controls.Add(name_tb);
            Controls.Add(ok_btn);
            Controls.Add(cancel_btn);
            AcceptButton = ok_btn;
            CancelButton = cancel_btn;
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            string name = name_tb.Text.Trim();
            // After Trim, a name of only spaces counts as empty and keeps the dialog open.
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("Please input the name!", "Info");
                return;
            }
            if (null != SaveStyleEvent)
            {
                // The name travels as the sender argument, so handlers cast sender to string.
                SaveStyleEvent(name, EventArgs.Empty);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
