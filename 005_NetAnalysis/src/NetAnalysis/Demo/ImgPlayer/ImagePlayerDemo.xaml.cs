/*
 * A demo window that, once loaded, configures imgPlayer1 from ImgPlayer.xml and then hands it
 * twenty image paths.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WpfControls;
using System.Xml.Linq;

namespace NetAnalysis.Demo.ImgPlayer
{
    /// <summary>
    /// ImagePlayerDemo.xaml 的交互逻辑
    /// </summary>
    public partial class ImagePlayerDemo : Window
    {
        public ImagePlayerDemo()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // CreateByXml works from the ImgPlayerXml just assigned, so the XML must be set first;
            // the file name is resolved against the working directory.
            imgPlayer1.ImgPlayerXml = XElement.Load("ImgPlayer.xml");
            imgPlayer1.CreateByXml();

            // The paths are built from the current working directory, giving imgs\1.jpg through
            // imgs\20.jpg, so starting the program from another directory changes where they are
            // looked for.
            string imgdir = Environment.CurrentDirectory + @"\imgs";
            string[] imgPaths = new string[] { 
                                    imgdir + "\\1.jpg",imgdir + "\\2.jpg",imgdir + "\\3.jpg",imgdir + "\\4.jpg",imgdir + "\\5.jpg",
                                    imgdir + "\\6.jpg",imgdir + "\\7.jpg",imgdir + "\\8.jpg",imgdir + "\\9.jpg",imgdir + "\\10.jpg",
                                    imgdir + "\\11.jpg",imgdir + "\\12.jpg",imgdir + "\\13.jpg",imgdir + "\\14.jpg",imgdir + "\\15.jpg",
                                    imgdir + "\\16.jpg",imgdir + "\\17.jpg",imgdir + "\\18.jpg",imgdir + "\\19.jpg",imgdir + "\\20.jpg"
                                };

            imgPlayer1.SetDatas(imgPaths,false);
        }
    }
}
