using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Owner-drawn ComboBox: item i shows image i of ImageList (in a cell BellSizeF big, the
    /// list's image size when that is empty) before its text.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public ImageList ImageList { get; set; }

        public SizeF BellSizeF { get; set; }

        public int selectIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            Rectangle r = e.Bounds;
            if (ImageList != null && e.Index < ImageList.Images.Count)
            {
                Size cell = BellSizeF.IsEmpty ? ImageList.ImageSize : Size.Round(BellSizeF);
                e.Graphics.DrawImage(ImageList.Images[e.Index], r.X + 1, r.Y + (r.Height - cell.Height) / 2, cell.Width, cell.Height);
                r = new Rectangle(r.X + cell.Width + 3, r.Y, r.Width - cell.Width - 3, r.Height);
            }
            bool selected = (e.State & DrawItemState.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, r, selected ? SystemColors.HighlightText : ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.DrawFocusRectangle();
        }
    }
}
