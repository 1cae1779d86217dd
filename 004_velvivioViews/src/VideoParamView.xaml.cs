/*
 * Only initializes the components declared in this view's XAML; the code-behind adds no behavior
 * of its own.
 */
using velvivio.Enums;
using velvivio.Utils;
using System.Windows.Controls;

namespace velvivio.Views
{
    /// <summary>
    /// VideoParamView.xaml 的交互逻辑
    /// </summary>
    public partial class VideoParamView : UserControl
    {
        public VideoParamView()
        {
            InitializeComponent();
        }
    }
}
