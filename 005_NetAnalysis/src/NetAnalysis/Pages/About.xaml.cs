/*
 * Defines a window that closes itself when its image is left-clicked, and a plain data class whose
 * settable properties hold an event's ID, date, flux, image string and background brush, with no
 * validation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : global::System.Windows.Window
    {
        public About()
        {
            // Must run first so the controls declared in the XAML and their event hookups exist.
            InitializeComponent();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any left-button press on the attached element closes the window; e.Handled is left
            // unset.
            this.Close();
        }
    }
    #region 高通量电子数据结构
    public class HighEnergyElectronEventMember
    {
        private String _ID;

        public String ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _date;

        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }
        /// <summary>
        /// Flux is stored as text, so callers do any numeric parsing or formatting.
        /// </summary>
        private string _eFlux;

        public string EFlux
        {
            get { return _eFlux; }
            set { _eFlux = value; }
        }

        private string _img;

        public string Img
        {
            get { return _img; }
            set { _img = value; }
        }

        /// <summary>
        /// Stays null until assigned; a view using it must allow for that.
        /// </summary>
        private SolidColorBrush _bgColor;

        public SolidColorBrush BGColor
        {
            get { return _bgColor; }
            set { _bgColor = value; }
        }

    }
    #endregion
}
