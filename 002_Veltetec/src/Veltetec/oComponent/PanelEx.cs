using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Buffered Panel that draws a border line on each side named in BoarderStyle and LableText
    /// in the corner or side named in LabelLocation.
    /// </summary>
    public class PanelEx : Panel
    {
        private AnchorStyles boarderStyle = AnchorStyles.None;
        private AnchorStyles labelLocation = AnchorStyles.Bottom | AnchorStyles.Right;
        private string lableText = "";

        public PanelEx()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>
        /// Position of this panel among its siblings.
        /// </summary>
        public int Index { get; set; }

        public AnchorStyles BoarderStyle
        {
            get { return boarderStyle; }
            set
            {
                boarderStyle = value;
                Invalidate();
            }
        }

        public AnchorStyles LabelLocation
        {
            get { return labelLocation; }
            set
            {
                labelLocation = value;
                Invalidate();
            }
        }

        public string LableText
        {
            get { return lableText; }
            set
            {
                lableText = value ?? "";
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int r = Width - 1, b = Height - 1;
            if ((boarderStyle & AnchorStyles.Top) != 0) g.DrawLine(Pens.Gray, 0, 0, r, 0);
            if ((boarderStyle & AnchorStyles.Bottom) != 0) g.DrawLine(Pens.Gray, 0, b, r, b);
            if ((boarderStyle & AnchorStyles.Left) != 0) g.DrawLine(Pens.Gray, 0, 0, 0, b);
            if ((boarderStyle & AnchorStyles.Right) != 0) g.DrawLine(Pens.Gray, r, 0, r, b);
            if (lableText.Length == 0)
                return;
            TextFormatFlags flags = TextFormatFlags.SingleLine
                | ((labelLocation & AnchorStyles.Right) != 0 ? TextFormatFlags.Right : (labelLocation & AnchorStyles.Left) != 0 ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter)
                | ((labelLocation & AnchorStyles.Bottom) != 0 ? TextFormatFlags.Bottom : (labelLocation & AnchorStyles.Top) != 0 ? TextFormatFlags.Top : TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(g, lableText, Font, ClientRectangle, ForeColor, flags);
        }
    }
}
