using System.Windows.Controls;

namespace oEdof.Views
{
    /// <summary>
    /// The bar above the merged image; it holds no logic.
    /// </summary>
    public partial class MergeParamView : UserControl
    {
        public MergeParamView()
        {
            InitializeComponent();
        }
    }
}
