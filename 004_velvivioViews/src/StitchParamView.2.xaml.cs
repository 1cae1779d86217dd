/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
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
