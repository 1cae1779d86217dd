using System.Windows.Forms;

namespace test
{
    /// <summary>
    /// Details ListView whose EXControlListViewSubItems show a control (button, combo box, ...)
    /// in their cell.
    /// </summary>
    public class EXListView : ListView
    {
        public EXListView()
        {
            OwnerDraw = true;
            View = View.Details;
            FullRowSelect = true;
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
