using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// ListView painted through a buffer, so it doesn't flicker when it changes.
    /// </summary>
    public class ListViewEx : ListView
    {
        public ListViewEx()
        {
            DoubleBuffered = true;
            SmallImageList = new ImageList();
        }

        /// <summary>
        /// The file extensions (each with its dot, run together) of the files the list is for.
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Mono's list begins the label edit on the press of a click on the selected item, the first click of a
        /// double click too (Windows begins it after a click, and not for a double click); the edit box left open
        /// ended on the next click anywhere, where Mono's EndEdit pumps messages (Application.DoEvents), so that
        /// click's release ran before its press and the press kept the mouse. A press begins no edit; the rename
        /// command's BeginEdit does.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool edit = LabelEdit;
            LabelEdit = false;
            BeginInvoke(new MethodInvoker(() => LabelEdit = edit));
            base.OnMouseDown(e);
        }
    }
}
