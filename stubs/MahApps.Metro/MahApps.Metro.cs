// Stand-in for MahApps.Metro: MetroWindow, DialogManager.ShowMessageAsync and the "mah:" XAML namespace.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty ShowCloseButtonProperty =
            DependencyProperty.Register(nameof(ShowCloseButton), typeof(bool), typeof(MetroWindow), new PropertyMetadata(true));

        public bool ShowCloseButton
        {
            get { return (bool)GetValue(ShowCloseButtonProperty); }
            set { SetValue(ShowCloseButtonProperty, value); }
        }
    }
}

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogResult { Canceled = -1, Negative = 0, Affirmative = 1 }

    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message)
        {
            // Blocks on a system message box and always gives Affirmative; MahApps instead shows
            // an in-window dialog awaited later.
            MessageBox.Show(window, message, title);
            return Task.FromResult(MessageDialogResult.Affirmative);
        }
    }
}
