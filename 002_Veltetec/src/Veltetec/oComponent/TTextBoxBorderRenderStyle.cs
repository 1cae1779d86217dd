using System.Drawing;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Which border lines a TextBoxExljt draws and in which colors.
    /// </summary>
    public class TTextBoxBorderRenderStyle
    {
        /// <summary>Line color while the box has the focus.</summary>
        public Color ActiveLineColor { get; set; } = Color.Black;
        /// <summary>Line color while the mouse is over the box.</summary>
        public Color FlashLineColor { get; set; } = Color.Black;
        /// <summary>Line color otherwise.</summary>
        public Color LineColor { get; set; } = Color.Black;
        public float LineWidth { get; set; } = 1F;
        public bool ShowBottomLine { get; set; }
        public bool ShowLeftLine { get; set; }
        public bool ShowRightLine { get; set; }
        public bool ShowTopLine { get; set; }
    }
}
