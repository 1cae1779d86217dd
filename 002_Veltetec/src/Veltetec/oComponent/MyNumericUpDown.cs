using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Whole-number editor for list cells (EXListView.m_tb); Enter ends the edit by handing the
    /// focus back to the list.
    /// </summary>
    public class MyNumericUpDown : NumericUpDown
    {
        public MyNumericUpDown()
        {
            Minimum = -100000;
            Maximum = 100000;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter && Parent != null)
            {
                e.Handled = true;
                Parent.Focus();
            }
        }
    }
}
