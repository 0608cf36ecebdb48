/*
 * Shows a full-screen, partly transparent, topmost window with a centered progress bar while a
 * caller's work runs on a BackgroundWorker. Callers attach the work to the ProWork event and call
 * RunPro; the work runs on the worker thread and may set ProNum, which reports progress so
 * worker_ProgressChanged updates the bar on the UI thread. When the work ends the window closes,
 * and an exception from the work is thrown again wrapped in a TargetInvocationException.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Controls;
using Util;
using System.Resources;
using System.Windows.Media.Animation;


namespace NetAnalysis.Common
{
		public class ProWindow : Window
		{
				/// <summary>
				/// 后台操作事件
				/// </summary>
				public event OperationWork ProWork;

				/// <summary>
				/// 后台线程
				/// </summary>
				public BackgroundWorker ProBackGroundWorder { get; set; }

				/// <summary>
				/// 进度条
				/// </summary>
				public ProgressBar ProBar { get; set; }

				public int ProNum {
						get {
								return _ProNum;
						}
						set {
								// The value goes straight to ReportProgress and comes back as
								// ProgressPercentage; with the bar's default Maximum of 100,
								// setting 50 fills it halfway.
								_ProNum = value;
								//更新进度到前台线程
								ProBackGroundWorder.ReportProgress (_ProNum);
						}
				}

				/// <summary>
				/// 进度对象
				/// </summary>
				private int _ProNum = 0;


				public ProWindow ()
				{
				#region 线程进度
						ProBackGroundWorder = new BackgroundWorker ();
						ProBackGroundWorder.WorkerReportsProgress = true;
						ProBackGroundWorder.WorkerSupportsCancellation = false;
						ProBackGroundWorder.DoWork += new DoWorkEventHandler (worker_DoWork);
						ProBackGroundWorder.ProgressChanged += new ProgressChangedEventHandler (worker_ProgressChanged);
						ProBackGroundWorder.RunWorkerCompleted += new RunWorkerCompletedEventHandler (worker_RunWorkerCompleted);
				#endregion

				#region 控件样式
					//设置只有边框没有标题栏,不会在任务栏显示.背景,边框,一直显示,全屏
						this.ShowInTaskbar = false;
						this.Topmost = true;
						this.WindowState = WindowState.Maximized;
						this.WindowStyle = System.Windows.WindowStyle.None;
						this.AllowsTransparency = true;
						// Alpha 165 of 255 gives a dark overlay that shows what is behind it; WPF
						// allows AllowsTransparency only together with WindowStyle None, which is
						// why that style is set first.
						this.Background = new SolidColorBrush (Color.FromArgb (165, 10, 10, 10));

						StackPanel panel = new StackPanel ();
						panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						panel.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						panel.Width = 400;
						panel.Height = 50;
						
				#endregion

				#region 进度条
						this.ProBar = new ProgressBar ();
						ProBar.Value = 0;
						ProBar.Width = 400;
						ProBar.Height = 30;
						ProBar.Background = new SolidColorBrush (Color.FromArgb (165, 10, 10, 10));
						ProBar.BorderThickness = new Thickness(0);

						//图片加载进度
						GifImage imgTemp = new GifImage ();
						imgTemp.UriSource = "/NetAnalysis;component/Images/wait.gif";

						//文本提示信息
						TextBox txtBar = new TextBox ();
						txtBar.Text = @"正在加载 请稍后。。。";
						
						panel.Children.Add (ProBar);
						this.Content = panel;
				#endregion
				}

				void worker_ProgressChanged (object sender, ProgressChangedEventArgs e)
				{
						//更新进度条
						ProBar.Value = e.ProgressPercentage;
				}

				void worker_RunWorkerCompleted (object sender, RunWorkerCompletedEventArgs e)
				{
						//完成后关闭
						this.Close ();
						// Close runs before the error check, so the window is already gone when
						// the wrapped exception is thrown on the UI thread.
						if (e.Error != null) {
								throw new System.Reflection.TargetInvocationException (e.Error);
						}
				}

				void worker_DoWork (object sender, DoWorkEventArgs e)
				{
						//执行回调事件
						if (ProWork != null) {
								// This runs on the worker thread, so handlers must not touch UI
								// elements directly and should report progress through ProNum.
								ProWork ();
						}
				}

				public void RunPro ()
				{
						// RunWorkerAsync throws InvalidOperationException while the worker is
						// still busy, so RunPro cannot run two jobs at once.
						ProBackGroundWorder.RunWorkerAsync ();
				}
		}
}
