using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>The button that shows the previous picture of the document view.</summary>
    public class BtPrePictrue : TipButton
    {
    }

    /// <summary>The button that shows the next picture of the document view.</summary>
    public class BtNextPictrue : TipButton
    {
    }
}
