using System.Drawing;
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

        /// <summary>
        /// Background of the up/down arrow buttons.
        /// </summary>
        public Color ArowBackColor
        {
            get { return arowBackColor; }
            set
            {
                arowBackColor = value;
                foreach (Control c in Controls)
                    if (!(c is TextBox))
                        c.BackColor = value;
            }
        }
        private Color arowBackColor = SystemColors.Control;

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
