using System.Windows;
using MahApps.Metro.Controls;
using oEdof.GlobalState;
using oEdof.Views;

namespace oEdof
{
    /// <summary>
    /// The borderless window that holds CameraView (which draws its own title bar); closing asks
    /// the view model through Global.CloseWindowAction, which may keep it open.
    /// </summary>
    public class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            var view = new CameraView();
            Content = view;
            WindowStyle = WindowStyle.None;
            WindowState = WindowState.Maximized;
            Closing += (s, e) => e.Cancel = Global.CloseWindowAction != null && !Global.CloseWindowAction(view.VM.SelCamera);
        }
    }
}
