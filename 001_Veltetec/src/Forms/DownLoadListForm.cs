using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>Lists the files being downloaded (MainForm.WndProc.cs keeps its items current).</summary>
    public class DownLoadListForm : Form
    {
        public ListBox DownLoadList;

        public DownLoadListForm()
        {
            DownLoadList = Make<ListBox>("DownLoadList");
            DownLoadList.Dock = DockStyle.Fill;
            Controls.Add(DownLoadList);
            ClientSize = new System.Drawing.Size(360, 240);
        }
    }
}
