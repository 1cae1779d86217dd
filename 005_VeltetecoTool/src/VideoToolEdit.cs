using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>The edit commands of the video view.</summary>
    public class VideoToolEdit : ToolButtonBar
    {
        public VideoToolEdit() : base(16)
        {}

        public TipButton Bt8 { get { return Buttons[8]; } }
        public TipButton Bt15 { get { return Buttons[15]; } }
    }
}
