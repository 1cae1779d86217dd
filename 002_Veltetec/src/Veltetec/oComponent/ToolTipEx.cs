using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Tooltip drawn by itself, so its text can have its own font.
    /// </summary>
    public class ToolTipEx : ToolTip
    {
        public ToolTipEx()
        {
            OwnerDraw = true;
            Popup += ToolTipEx_Popup;
            Draw += ToolTipEx_Draw;
        }

        /// <summary>
        /// Font of the tooltip text.
        /// </summary>
        public Font Font { get; set; } = SystemFonts.DefaultFont;

        /// <summary>
        /// The text shown; set it before Show so the tip is sized for it.
        /// </summary>
        public string Text { get; set; }

        private void ToolTipEx_Popup(object sender, PopupEventArgs e)
        {
            // Text shown through Show(text, ...) is not registered for the control; it is in Text.
            string text = e.AssociatedControl == null ? null : GetToolTip(e.AssociatedControl);
            Size s = TextRenderer.MeasureText(string.IsNullOrEmpty(text) ? Text ?? "" : text, Font);
            e.ToolTipSize = new Size(s.Width + 6, s.Height + 4);
        }

        private void ToolTipEx_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, Font, e.Bounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
