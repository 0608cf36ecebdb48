/*
 * Base class for pages that lets charts, image players, image controls and data grids be shown
 * full screen or exported. On Loaded it hooks a double-click on every descendant Chart and adds a
 * Save As menu to Images whose Tag is a Color. A double-click moves the element out of its Grid,
 * Border or StackPanel parent into a FullScreen window, and the window's callback puts it back.
 * The element and its parent are kept in shared fields between ShowFull and Child_SendCloseMsg, so
 * only one element can be out at a time. A right-click on a DataGrid attaches an export menu.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using System.Linq;
using System.Windows.Media;
using WpfControls;

namespace NetAnalysis.Pages
{
    public class BasePage : Base
    {
        public virtual void InitData(object sender, EventArgs e)
        { }
        public virtual void InitTime()
        { }
        public virtual void Query()
        { }
        protected bool m_isLoading = false;
        /// <summary>
        /// When false, Loaded wires nothing and left double-clicks are ignored.
        /// </summary>
        protected bool _canFullScreen = true;
        /// <summary>
        /// The element currently being shown full screen, set by a double-click and read back when
        /// the FullScreen window reports closing.
        /// </summary>
        object _obj;
        object _obj_Export;
        /// <summary>
        /// Original parent captured in ShowFull, used by AddChild to reinsert the element.
        /// </summary>
        DependencyObject _pobj;
        public bool m_isInTabControl = false;
        /// <summary>
        /// Sizing saved by AdjustImgPlayer and restored by AdjustImgPlayerBack after full screen.
        /// </summary>
        ImgPlayer.BindWHS _ImgPlayerBindWH = default(ImgPlayer.BindWHS);
        double _imgPlayerWidth = double.NaN;
        double _imgPlayerHeight = double.NaN;
        /// <summary>
        /// Last right-clicked image, remembered so the Save As click knows which image to save.
        /// </summary>
        Image _TempImg = null;
        /// <summary>
        /// 当前查询的时间
        /// </summary>
        public DateTime dtCurrent = DateTime.Now;
        public DateTime dtStart = DateTime.Now;
        public DateTime dtEnd = DateTime.Now;
        public BasePage()
        {
            this.MouseLeftButtonDown += new MouseButtonEventHandler(BasePage_MouseLeftButtonDown);
            this.MouseRightButtonDown += new MouseButtonEventHandler(BasePage_MouseRightButtonDown);
            // The search runs on Loaded because the descendant Charts and Images exist in Content
            // by then.
            this.Loaded += new RoutedEventHandler(BasePage_Loaded);
        }

        void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            if (null != sender && _canFullScreen)
            {
                // The search is deep, so charts nested at any depth under Content get the handler.
                List<Chart> list = ControlOperate.GetDeepChildObjectList<Chart>(this.Content);
                if (null != list)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        SetUpDelegate(list.ElementAt(i));
                    }
                }

                List<System.Windows.Controls.Image> listImg = ControlOperate.GetDeepChildObjectList<System.Windows.Controls.Image>(this.Content);
                if (null != listImg)
                {
                    for (int i = 0; i < listImg.Count; i++)
                    {
                        SetContextMenu2Img(listImg.ElementAt(i));
                    }
                }
            }
        }
        private void SetContextMenu2Img(System.Windows.Controls.Image img)
        {
            // Only images whose Tag is exactly a Color get the Save As menu; others keep their own
            // context menu.
            if (null != img.Tag && img.Tag.GetType().Equals(typeof(System.Windows.Media.Color)))
            {
                // Removing before adding keeps one handler even if Loaded fires again for the same
                // page.
                img.MouseRightButtonDown -= new MouseButtonEventHandler(img_MouseRightButtonDown);
                img.MouseRightButtonDown += new MouseButtonEventHandler(img_MouseRightButtonDown);
                ContextMenu cmImg = new ContextMenu();
                MenuItem miSave = new MenuItem();
                miSave.Header = "另存为";
                miSave.Click += new RoutedEventHandler(ImageContextMenu_Click);
                cmImg.Items.Add(miSave);
                img.ContextMenu = cmImg;
            }
        }

        void img_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (null != sender)
            {
                // Right-click happens before the menu item is clicked, so this records the target
                // image.
                _TempImg = sender as Image;
            }
        }

        private void ImageContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (null != _TempImg)
            {
                System.Windows.Media.Imaging.BitmapSource bmp = _TempImg.Source as System.Windows.Media.Imaging.BitmapSource;
                if (null != bmp)
                {
                    // Success shows a message and returns; every other path, including a
                    // non-bitmap source, falls through to the Error message.
                    if (Util.FileOperate.SaveImage2Jpg(bmp, -1))
                    {
                        Util.Other.Msg("Image saved!", 30);
                        return;
                    }
                }
            }
            Util.Other.Msg("Error!", 30);
        }
        /// <summary>
        /// Remove-then-add leaves each Chart with at most one DoubleMouseClick handler.
        /// </summary>
        private void SetUpDelegate(object obj)
        {
            (obj as Chart).DoubleMouseClick -= new EventHandler(BasePage_DoubleMouseClick);
            (obj as Chart).DoubleMouseClick += new EventHandler(BasePage_DoubleMouseClick);
        }
        private void CutDownDelegate(object obj)
        {
            (obj as Chart).DoubleMouseClick -= new EventHandler(BasePage_DoubleMouseClick);
        }

        /// <summary>
        /// Unhooking first means a double-click on the chart while it is in the FullScreen window
        /// does not start another ShowFull. The handler is restored here if ShowFull fails, or in
        /// Child_SendCloseMsg after the window closes.
        /// </summary>
        void BasePage_DoubleMouseClick(object sender, EventArgs e)
        {
            _obj = sender;
            if (typeof(Chart).Equals(_obj.GetType()))
            {
                CutDownDelegate(_obj);
            }
            if (!ShowFull())
            {
                if (typeof(Chart).Equals(sender.GetType()))
                {
                    SetUpDelegate(sender);
                }
            }
        }
        void BasePage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_canFullScreen)
            {
                if (e.ClickCount == 2)
                {
                    // e.Source must match one of the listed types exactly; subclasses of them are
                    // not matched.
                    _obj = e.Source;
                    Type type = _obj.GetType();
                    List<Type> tl = new List<Type>() {
            typeof(ImgPlayer),//IP显示
            typeof(DefinedControl.SingleImg),//单幅
            typeof(MultiImgs),//多幅
            typeof(System.Windows.Controls.Image),
             typeof(ImgPlayercme)
           };
                    for (int i = 0; i < tl.Count; i++)
                    {
                        if (tl[i].Equals(type))
                        {
                            ShowFull();
                            break;
                        }
                    }
                }

            }

        }

        private void BasePage_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A single right-click on a DataGrid replaces its context menu with a new one each
            // time and remembers the grid for export.
            if (e.ClickCount == 1)
            {
                _obj_Export = e.Source;
                Type type = _obj_Export.GetType();
                Type stype = typeof(DataGrid);
                if (stype.Equals(type))
                {
                    (_obj_Export as DataGrid).ContextMenu = CreateMenu();
                }
            }
        }

        private ContextMenu CreateMenu()
        {
            ContextMenu cm = new ContextMenu();
            MenuItem miExport = new MenuItem();
            miExport.Header = "导出数据";
            miExport.Click += new RoutedEventHandler(MenuItem_Export_Click);
            cm.Items.Add(miExport);
            return cm;
        }

        void MenuItem_Export_Click(object sender, RoutedEventArgs e)
        {
            // A non-empty string from Export is shown to the user; an empty result shows nothing.
            string str = Common.DataGridExport.Export(_obj_Export as DataGrid);
            if (str != "")
                Util.Other.Msg(str, 30);
        }
        /// <summary>
        /// 显示全屏
        /// </summary>
        private bool ShowFull()
        {
            // Only Grid, Border and StackPanel parents are handled; any other parent makes
            // RemoveChild return false, and the shared fields are cleared.
            _pobj = (_obj as FrameworkElement).Parent;
            if (RemoveChild(_pobj, _obj as UIElement))
            {
                FullScreen fs = new FullScreen(_obj);
                fs.TransObj += new FullScreen.TransBack(Child_SendCloseMsg);
                // WPF treats a NaN Width or Height as automatic sizing. The ImgPlayer's fixed size
                // and binding mode are saved and then released while it is full screen.
                if (_obj.GetType().Equals(typeof(ImgPlayer)))
                {
                    _obj = AdjustImgPlayer((_obj as ImgPlayer));
                }
                fs.Show();
                return true;
            }
            else
            {
                _obj = null;
                _pobj = null;
                return false;
            }
        }



        void Child_SendCloseMsg()
        {
            // Restore order matters: ImgPlayer sizing comes back first. A Chart still attached to
            // a Grid is detached, because an element can have only one parent before AddChild, and
            // then gets its double-click handler again.
            if (typeof(ImgPlayer).Equals(_obj.GetType()))
            {
                _obj = AdjustImgPlayerBack(_obj as ImgPlayer);
            }


            if (typeof(Chart).Equals(_obj.GetType()))
            {
                DependencyObject pp = (_obj as Chart).Parent;
                if (null != pp)
                {
                    (pp as Grid).Children.Remove(_obj as Chart);
                }
                SetUpDelegate(_obj);
            }
            // If the original parent cannot take the element back, the page falls back to
            // InitData(null, null).
            if (AddChild(_pobj, _obj as UIElement))
            {
                (_obj as UIElement).Focus();
            }
            else
            {
                InitData(null, null);
            }

        }
        /// <summary>
        /// 从之前的parent中移出
        /// </summary>
        /// <param name="pobj"></param>
        /// <param name="_obj"></param>
        private bool RemoveChild(DependencyObject pobj, UIElement _obj)
        {
            // The type must match exactly; a Border loses its single child whatever it was, and
            // App.m_isFullScreen is set to this method's result.
            bool isSup = false;//为处理的父空间类型
            Type type = pobj.GetType();
            if (type.Equals(typeof(Grid)))
            {
                (pobj as Grid).Children.Remove(_obj);
                isSup = true;
            }
            else if (type.Equals(typeof(Border)))
            {
                (pobj as Border).Child = null;
                isSup = true;
            }
            else if (type.Equals(typeof(StackPanel)))
            {
                (pobj as StackPanel).Children.Remove(_obj);
                isSup = true;
            }
            if (isSup)
            {
                App.m_isFullScreen = true;
            }
            else
            {
                App.m_isFullScreen = false;
            }
            return isSup;
        }
        /// <summary>
        /// 添加至之前的parent中
        /// </summary>
        /// <param name="pobj"></param>
        /// <param name="_obj"></param>
        private bool AddChild(DependencyObject pobj, UIElement _obj)
        {
            // Grid and StackPanel get the element appended at the end of Children, so its earlier
            // position in the collection is not restored. Attached properties such as Grid.Row
            // stay on the element.
            bool isSup = false;//为处理的父空间类型
            try
            {
                Type type = pobj.GetType();
                if (type.Equals(typeof(Grid)))
                {
                    (pobj as Grid).Children.Add(_obj);
                    isSup = true;

                }
                else if (type.Equals(typeof(Border)))
                {
                    (pobj as Border).Child = _obj;

                    isSup = true;
                }
                else if (type.Equals(typeof(StackPanel)))
                {
                    (pobj as StackPanel).Children.Add(_obj);
                    isSup = true;
                }
            }
            catch
            {
                MessageBox.Show("Error!");
            }
            if (isSup)
            {
                App.m_isFullScreen = true;
            }
            else
            {
                App.m_isFullScreen = false;
            }
            return isSup;
        }
        /// <summary>
        /// Saves the player's binding mode and size before switching to automatic size with binding
        /// disabled.
        /// </summary>
        private ImgPlayer AdjustImgPlayer(ImgPlayer ip)
        {
            _ImgPlayerBindWH = ip.bindWH;
            _imgPlayerHeight = ip.Height;
            _imgPlayerWidth = ip.Width;
            ip.Width = double.NaN;
            ip.Height = double.NaN;
            ip.bindWH = ImgPlayer.BindWHS.Disable;
            return ip;
        }
        private ImgPlayer AdjustImgPlayerBack(ImgPlayer ip)
        {
            ip.Width = _imgPlayerWidth;
            ip.Height = _imgPlayerHeight;
            ip.bindWH = _ImgPlayerBindWH;
            return ip;
        }
        /// <summary>
        /// 改变page的Size，如果没有参数则为默认Size
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public void SetSize(double w = -1, double h = -1)
        {
            // Both values must be above -1; SetSize(800) alone still falls back to the primary
            // screen size minus 166 wide and minus 20 high.
            if (w > -1 && h > -1)
            {
                this.Width = w;
                this.Height = h;
            }
            else
            {
                this.Width = SystemParameters.PrimaryScreenWidth - 166;
                this.Height = SystemParameters.PrimaryScreenHeight - 20;
            }
        }
        /// <summary>
        /// 根据传入的高度将 TabControl 里的所有Page高度减掉 
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="h">减去的高度</param>
        public static void MinusHeight(TabControl tab, double h)
        {
            // Only TabItems whose Content is exactly a Frame holding a Page whose Content is
            // exactly a Grid are changed. A Grid with automatic (NaN) Height stays NaN after
            // subtracting h.
            foreach (TabItem ti in tab.Items)
            {
                if (ti.Content.GetType().Equals(typeof(Frame)))
                {
                    if ((ti.Content as Frame).Content is Page)
                    {
                        Page pg = (ti.Content as Frame).Content as Page;
                        if (pg.Content.GetType().Equals(typeof(Grid)))
                        {
                            if (pg.Content.GetType().Equals(typeof(Grid)))
                            {
                                Grid gd = (pg.Content as Grid);
                                gd.Height = gd.Height - h;
                            }
                        }
                    }
                }
            }
        }
    }
}
