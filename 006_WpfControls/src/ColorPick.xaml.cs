/*
 * Dialog that edits a color kept as comma-separated text in a caller's TextBox: the constructor
 * loads the text into the picker, and a double-click writes the chosen color back and closes the
 * dialog.
 */
namespace WpfControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// ColorPick.xaml 的交互逻辑
    /// </summary>
    public partial class ColorPick : Window
    {
        TextBox tb;
        public ColorPick(object ob)
        {
            InitializeComponent();
            this.tb = ob as TextBox;
            try
            {
                string[] arrColorString = tb.Text.Trim().Split(new char[] { ',' });
                // Four parts are read as A,R,G,B; any other count uses the first three as R,G,B at
                // full opacity, so "255,0,0" gives opaque red.
                if (arrColorString.Length == 4)
                {
                    colorPicker.Color = System.Windows.Media.Color.FromArgb(byte.Parse(arrColorString[0]), byte.Parse(arrColorString[1]), byte.Parse(arrColorString[2]), byte.Parse(arrColorString[3]));
                }
                else
                {
                    colorPicker.Color = System.Windows.Media.Color.FromRgb(byte.Parse(arrColorString[0]), byte.Parse(arrColorString[1]), byte.Parse(arrColorString[2]));
                }
            }
            catch { }
        }

        public void DragWindow(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // DragMove works only while the left mouse button is down.
            this.DragMove();
        }

        private void colorPick1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Writes A,R,G,B, the order the constructor reads for four parts, so the text
            // round-trips.
            this.tb.Text = this.colorPicker.Color.A.ToString() + "," + this.colorPicker.Color.R.ToString() + "," + this.colorPicker.Color.G.ToString() + "," + this.colorPicker.Color.B.ToString();
            this.Close();
        }
    }
}
