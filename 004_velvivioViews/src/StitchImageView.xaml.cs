/*
 * Code-behind whose only work is loading this view's XAML layout in the constructor.
 */
using velvivio.Utils;
using velvivio.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace velvivio.Views
{
    /// <summary>
    /// StitchImageView.xaml 的交互逻辑
    /// </summary>
    public partial class StitchImageView : UserControl
    {
        public StitchImageView()
        {
            InitializeComponent();
        }
    }
}
