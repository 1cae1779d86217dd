using Veltetec.oTool;

namespace Veltetec
{
    /// <summary>
    /// The continuous-snapshot control bar: button 0 starts, 1 pauses, 2 resets; its
    /// SelectedIndexChanged is handled in MainForm_LiveMaPro.cs.
    /// </summary>
    public class fmSnapShot : ToolButtonBar
    {
        public fmSnapShot() : base(3)
        {
            Name = "fmSnapShot";
        }
    }
}
