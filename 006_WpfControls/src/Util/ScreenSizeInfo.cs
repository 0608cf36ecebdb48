namespace Util
{
    /// <summary>
    /// The design size of the screen and of the page area inside it, chosen at start-up.
    /// </summary>
    public class ScreenSizeInfo
    {
        public double ScreenHeight { get; set; }
        public double ScreenWidth { get; set; }
        public double PageHeight { get; set; }
        public double PageWidth { get; set; }
    }
}
