using System.Windows;
using MahApps.Metro.Controls;
using velvivio.GlobalState;
using velvivio.Views;

namespace velvivio
{
    /// <summary>
    /// The borderless window that holds CameraView (which draws its own title bar); closing stops
    /// the stitching through Global.CloseWindowAction.
    /// </summary>
    public class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            var view = new CameraView();
            Content = view;
            WindowStyle = WindowStyle.None;
            WindowState = WindowState.Maximized;
            Closing += (s, e) => Global.CloseWindowAction?.Invoke(view.VM.SelCamera);
        }
    }
}
