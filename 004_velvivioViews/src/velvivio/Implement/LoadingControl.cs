using System.Windows;
using System.Windows.Controls;

namespace velvivio.Implement
{
    /// <summary>
    /// A small borderless window that shows a text while the static stitch runs.
    /// </summary>
    public class LoadingControl : Window
    {
        public LoadingControl()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Content = LoadingText;
        }

        public TextBlock LoadingText { get; } = new TextBlock { Margin = new Thickness(20) };
    }
}
