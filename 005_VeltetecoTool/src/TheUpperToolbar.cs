using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// The bars of the document view's upper toolbar.
    /// </summary>
    public static class TheUpperToolbar
    {
        /// <summary>The document commands (new, open, save, ...: fifteen).</summary>
        public class ToolEdit : ToolButtonBar
        {
            public ToolEdit() : base(15)
            {
            }
        }

        /// <summary>
        /// The list views: 0 the detail list, 1 large icons, 2 the slideshow. Bt0 and Bt1 stay
        /// down after a click until clicked again.
        /// </summary>
        public class ListThumbnail : ToolButtonBar
        {
            public ListThumbnail() : base(3)
            {
                Bt0.SelfLocking = Bt1.SelfLocking = true;
            }

            public TipButton Bt0 { get { return Buttons[0]; } }
            public TipButton Bt1 { get { return Buttons[1]; } }
        }
    }
}
