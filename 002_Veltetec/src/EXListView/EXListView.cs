using System.Windows.Forms;
using Veltetec.oComponent;

namespace test
{
    /// <summary>
    /// Details ListView whose EXControlListViewSubItems show a control (button, combo box, ...)
    /// in their cell. A double-click on a cell holding a number edits it in m_tb.
    /// </summary>
    public class EXListView : ListView
    {
        /// <summary>
        /// The cell editor; while it is shown its TabIndex is the row and its Name the column.
        /// When it loses the focus the value is written into the cell and it hides.
        /// </summary>
        public MyNumericUpDown m_tb;

        public EXListView()
        {
            OwnerDraw = true;
            View = View.Details;
            FullRowSelect = true;
            m_tb = new MyNumericUpDown();
            m_tb.Visible = false;
            m_tb.TabStop = false;
            m_tb.Leave += m_tb_Leave;
            Controls.Add(m_tb);
        }

        /// <summary>
        /// Layout mode of the multi-channel list that fills this view.
        /// </summary>
        public int MultiChannelMode { get; set; }

        /// <summary>
        /// Puts control into subitem's cell; it is placed there whenever the cell is drawn.
        /// </summary>
        public void AddControlToSubItem(Control control, EXControlListViewSubItem subitem)
        {
            subitem.MyControl = control;
            control.Visible = false;
            Controls.Add(control);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (hit.Item == null || hit.SubItem == null || hit.SubItem is EXControlListViewSubItem)
                return;
            int column = hit.Item.SubItems.IndexOf(hit.SubItem);
            decimal value;
            if (column <= 0 || !decimal.TryParse(hit.SubItem.Text, out value))
                return;
            m_tb.TabIndex = hit.Item.Index;
            m_tb.Name = column.ToString();
            m_tb.Value = System.Math.Max(m_tb.Minimum, System.Math.Min(m_tb.Maximum, value));
            m_tb.Bounds = hit.SubItem.Bounds;
            m_tb.Visible = true;
            m_tb.Focus();
        }

        private void m_tb_Leave(object sender, System.EventArgs e)
        {
            if (m_tb.TabIndex < Items.Count && int.Parse(m_tb.Name) < Items[m_tb.TabIndex].SubItems.Count)
                Items[m_tb.TabIndex].SubItems[int.Parse(m_tb.Name)].Text = m_tb.Value.ToString();
            m_tb.Visible = false;
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            EXControlListViewSubItem sub = e.SubItem as EXControlListViewSubItem;
            if (sub != null && sub.MyControl != null)
            {
                e.DrawBackground();
                sub.MyControl.Bounds = e.Bounds;
                sub.MyControl.Visible = true;
            }
            else
                e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }
    }
}
