namespace Veltetec.oComponent.FormEx
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Borderless dark form that draws its own title bar (caption and close box) and is moved by
    /// dragging that bar.
    /// </summary>
    public class BaseForm : Form
    {
        private int titleBarHeight = 30;
        private ButtonStatus closeButtonStatus = ButtonStatus.Normal;
        private Point dragStart;
        private bool dragging;
        private WindowStage windowStage;
        private bool showTitleBar = true;

        public BaseForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.FromArgb(45, 45, 48);
            ForeColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Layout mode of the caption boxes; 2 is the large (touch) layout that goes with a
        /// 50-pixel title bar.
        /// </summary>
        public int IsMaxMinBoxMode { get; set; }

        /// <summary>
        /// Height of the drawn title bar, in pixels.
        /// </summary>
        public int TitleBarHeight
        {
            get { return titleBarHeight; }
            set
            {
                titleBarHeight = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Whether the caption is drawn in the title bar.
        /// </summary>
        public bool Is_DrawTitleText { get; set; } = true;

        /// <summary>
        /// Whether the title bar (caption and close box) is drawn and drags the window.
        /// </summary>
        public bool ShowTitleBar
        {
            get { return showTitleBar; }
            set
            {
                showTitleBar = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The title bar's area in client coordinates; empty height without a title bar.
        /// </summary>
        public Rectangle TitleBarRectangle
        {
            get { return new Rectangle(0, 0, ClientSize.Width, showTitleBar ? titleBarHeight : 0); }
        }

        /// <summary>
        /// The window's state. Setting it shows, hides, minimizes, maximizes, pins (TopMost) or
        /// raises the window; Boorh, win, SELECTED and None are only recorded. It follows the
        /// window when the user minimizes, maximizes or closes it.
        /// </summary>
        public WindowStage WindowStage
        {
            get { return windowStage; }
            set
            {
                windowStage = value;
                switch (value)
                {
                    case WindowStage.Normal:
                        TopMost = false;
                        WindowState = FormWindowState.Normal;
                        Visible = true;
                        break;
                    case WindowStage.Minisize:
                        WindowState = FormWindowState.Minimized;
                        break;
                    case WindowStage.Maximized:
                    case WindowStage.Full:
                        WindowState = FormWindowState.Maximized;
                        break;
                    case WindowStage.WindowHiden:
                        Visible = false;
                        break;
                    case WindowStage.Desktop:
                        WindowState = FormWindowState.Normal;
                        Visible = true;
                        Activate();
                        break;
                    case WindowStage.图钉:
                        TopMost = true;
                        break;
                }
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (WindowState == FormWindowState.Minimized)
                windowStage = WindowStage.Minisize;
            else if (WindowState == FormWindowState.Maximized && windowStage != WindowStage.Full)
                windowStage = WindowStage.Maximized;
            else if (WindowState == FormWindowState.Normal && (windowStage == WindowStage.Minisize || windowStage == WindowStage.Maximized || windowStage == WindowStage.Full))
                windowStage = WindowStage.Normal;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel)
                windowStage = WindowStage.ToClose;
        }

        /// <summary>
        /// Drawing state of the close box.
        /// </summary>
        public ButtonStatus CloseButtonStatus
        {
            get { return closeButtonStatus; }
            set
            {
                closeButtonStatus = value;
                Invalidate(CloseBoxRect);
            }
        }

        protected Rectangle CloseBoxRect
        {
            get { return new Rectangle(ClientSize.Width - titleBarHeight, 0, titleBarHeight, titleBarHeight); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showTitleBar)
                return;
            Graphics g = e.Graphics;
            Rectangle bar = new Rectangle(0, 0, ClientSize.Width, titleBarHeight);
            using (Brush b = new SolidBrush(Color.FromArgb(30, 30, 30)))
                g.FillRectangle(b, bar);
            Rectangle cap = new Rectangle(8, 0, bar.Width - titleBarHeight - 8, titleBarHeight);
            if (Is_DrawTitleText)
                TextRenderer.DrawText(g, Text, Font, cap, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            Rectangle box = CloseBoxRect;
            if (closeButtonStatus == ButtonStatus.Over || closeButtonStatus == ButtonStatus.Selected_Down)
                g.FillRectangle(closeButtonStatus == ButtonStatus.Over ? Brushes.IndianRed : Brushes.Red, box);
            int m = titleBarHeight / 3;
            using (Pen p = new Pen(closeButtonStatus == ButtonStatus.Dsiable ? Util.DisableColor : ForeColor, 2))
            {
                g.DrawLine(p, box.Left + m, box.Top + m, box.Right - m, box.Bottom - m);
                g.DrawLine(p, box.Right - m, box.Top + m, box.Left + m, box.Bottom - m);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || e.Y >= TitleBarRectangle.Height)
                return;
            if (CloseBoxRect.Contains(e.Location))
            {
                CloseButtonStatus = ButtonStatus.Selected_Down;
                return;
            }
            dragging = true;
            dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
                return;
            }
            if (closeButtonStatus != ButtonStatus.Selected_Down)
                CloseButtonStatus = CloseBoxRect.Contains(e.Location) ? ButtonStatus.Over : ButtonStatus.Normal;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
            bool close = closeButtonStatus == ButtonStatus.Selected_Down && CloseBoxRect.Contains(e.Location);
            CloseButtonStatus = ButtonStatus.Normal;
            if (close)
                Close();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            if (closeButtonStatus == ButtonStatus.Over)
                CloseButtonStatus = ButtonStatus.Normal;
        }
    }
}
