/*
 * Loads this view's XAML layout in the constructor; the code-behind holds no other logic.
 */
using velvivio.Utils;
using System.Windows.Controls;

namespace velvivio.Views
{
    /// <summary>
    /// StitchParamView.xaml 的交互逻辑
    /// </summary>
    public partial class StitchParamView : UserControl
    {
        public StitchParamView()
        {
            InitializeComponent();
        }
    }
}
