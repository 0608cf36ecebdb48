// Stand-in for DNBSoft.WPF.WindowResizer: turns elements of a borderless window into resize
// handles. Dragging a handle with the left button moves the window edge(s) it stands for.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace DNBSoft.WPF
{
    /// <summary>
    /// Each registered element records the edges it moves. A left press captures the mouse and
    /// saves the window rectangle and the screen point, each move resizes from that saved start,
    /// and release ends the drag. Left and top drags keep the opposite side fixed, and no size goes
    /// below MinWidth/MinHeight or 10.
    /// </summary>
    public class WindowResizer
    {
        [Flags]
        private enum Edge { Left = 1, Up = 2, Right = 4, Down = 8 }

        private readonly Window _window;
        private readonly Dictionary<UIElement, Edge> _handles = new Dictionary<UIElement, Edge>();
        private UIElement _active;
        private Point _startMouse;
        private Rect _startRect;

        public WindowResizer(Window target)
        {
            _window = target;
        }

        public void addResizerLeftUp(UIElement element) { Add(element, Edge.Left | Edge.Up); }
        public void addResizerRightUp(UIElement element) { Add(element, Edge.Right | Edge.Up); }
        public void addResizerLeftDown(UIElement element) { Add(element, Edge.Left | Edge.Down); }
        public void addResizerRightDown(UIElement element) { Add(element, Edge.Right | Edge.Down); }
        public void addResizerLeft(UIElement element) { Add(element, Edge.Left); }
        public void addResizerUp(UIElement element) { Add(element, Edge.Up); }
        public void addResizerDown(UIElement element) { Add(element, Edge.Down); }
        public void addResizerRight(UIElement element) { Add(element, Edge.Right); }

        private void Add(UIElement element, Edge edge)
        {
            _handles[element] = edge;
            element.MouseLeftButtonDown += Handle_MouseLeftButtonDown;
            element.MouseMove += Handle_MouseMove;
            element.MouseLeftButtonUp += Handle_MouseLeftButtonUp;
        }

        private void Handle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _active = (UIElement)sender;
            _startMouse = ScreenPoint(e);
            _startRect = new Rect(_window.Left, _window.Top, _window.ActualWidth, _window.ActualHeight);
            _active.CaptureMouse();
            e.Handled = true;
        }

        private void Handle_MouseMove(object sender, MouseEventArgs e)
        {
            if (_active == null || !ReferenceEquals(sender, _active)) return;
            Point now = ScreenPoint(e);
            double dx = now.X - _startMouse.X, dy = now.Y - _startMouse.Y;
            Edge edge = _handles[_active];
            double minW = Math.Max(_window.MinWidth, 10), minH = Math.Max(_window.MinHeight, 10);
            if ((edge & Edge.Right) != 0) _window.Width = Math.Max(minW, _startRect.Width + dx);
            if ((edge & Edge.Down) != 0) _window.Height = Math.Max(minH, _startRect.Height + dy);
            if ((edge & Edge.Left) != 0)
            {
                double w = Math.Max(minW, _startRect.Width - dx);
                _window.Left = _startRect.Right - w;
                _window.Width = w;
            }
            if ((edge & Edge.Up) != 0)
            {
                double h = Math.Max(minH, _startRect.Height - dy);
                _window.Top = _startRect.Bottom - h;
                _window.Height = h;
            }
        }

        /// <summary>The mouse position on the screen in device-independent units, as Left/Top use.</summary>
        private Point ScreenPoint(MouseEventArgs e)
        {
            Point p = _window.PointToScreen(e.GetPosition(_window));
            PresentationSource source = PresentationSource.FromVisual(_window);
            return source == null ? p : source.CompositionTarget.TransformFromDevice.Transform(p);
        }

        private void Handle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_active == null) return;
            _active.ReleaseMouseCapture();
            _active = null;
        }
    }
}
