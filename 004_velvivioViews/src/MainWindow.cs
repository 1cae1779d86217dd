using System.Windows;
using MahApps.Metro.Controls;
using velvivio.GlobalState;
using velvivio.Views;

namespace velvivio
{
    /// <summary>
    /// The borderless window that holds CameraView (which draws its own title bar); closing stops
    /// the stitching through Global.CloseWindowAction. The view is made once the window shows,
    /// since it closes the window when no camera is found.
    /// </summary>
    public class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            WindowStyle = WindowStyle.None;
            WindowState = WindowState.Maximized;
            Loaded += (s, e) => Content = new CameraView();
            Closing += (s, e) => Global.CloseWindowAction?.Invoke((Content as CameraView)?.VM.SelCamera);
        }
    }
}
