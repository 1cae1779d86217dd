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
    }
}
