/*
 * Event handler delegate taking a sender and an UpDownButtonPaintEventArgs.
 */
namespace DataViewClient.UtilControl
{
    public delegate void UpDownButtonPaintEventHandler(object sender, UpDownButtonPaintEventArgs e);
}
