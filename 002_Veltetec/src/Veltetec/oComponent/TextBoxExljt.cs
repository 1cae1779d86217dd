using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// TextBox that draws the border lines its BorderRenderStyle selects and can refuse Enter.
    /// </summary>
    public class TextBoxExljt : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private TTextBoxBorderRenderStyle borderRenderStyle = new TTextBoxBorderRenderStyle();
        private bool mouseOver;

        /// <summary>
        /// When false, Enter is passed to KeyPress handlers but never inserted as a new line.
        /// </summary>
        public bool AllowReturn { get; set; } = true;

        /// <summary>
        /// Space kept between the border lines and the text.
        /// </summary>
        public Padding TextMargin { get; set; }

        public TTextBoxBorderRenderStyle BorderRenderStyle
        {
            get { return borderRenderStyle; }
            set
            {
                borderRenderStyle = value ?? new TTextBoxBorderRenderStyle();
                Invalidate();
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!AllowReturn && (e.KeyChar == '\r' || e.KeyChar == '\n'))
                e.Handled = true;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            mouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && IsHandleCreated)
            {
                using (Graphics g = CreateGraphics())
                    DrawBorder(g);
            }
        }

        private void DrawBorder(Graphics g)
        {
            TTextBoxBorderRenderStyle s = borderRenderStyle;
            Color c = Focused ? s.ActiveLineColor : mouseOver ? s.FlashLineColor : s.LineColor;
            using (Pen pen = new Pen(c, s.LineWidth))
            {
                pen.Alignment = PenAlignment.Inset;
                int r = Width - 1, b = Height - 1;
                if (s.ShowTopLine) g.DrawLine(pen, 0, 0, r, 0);
                if (s.ShowBottomLine) g.DrawLine(pen, 0, b, r, b);
                if (s.ShowLeftLine) g.DrawLine(pen, 0, 0, 0, b);
                if (s.ShowRightLine) g.DrawLine(pen, r, 0, r, b);
            }
        }
    }
}
