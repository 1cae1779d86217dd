using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>The video tool tabs: the selected index picks the page of MainForm's tool tab control.</summary>
    public class VideoTool : ToolButtonBar
    {
        public VideoTool() : base(4)
        {}

        public TipButton Bt3 { get { return Buttons[3]; } }
    }
}
