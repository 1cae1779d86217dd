using System.Windows.Forms;

namespace Veltetec.oTool
{
    /// <summary>The video tool panel of the document view; FrameClass only holds it.</summary>
    public class DocVideoTool : UserControl
    {
    }

    /// <summary>The panel that inserts text and pictures; FrameClass only holds it.</summary>
    public class InsertFontPic : UserControl
    {
    }
}
