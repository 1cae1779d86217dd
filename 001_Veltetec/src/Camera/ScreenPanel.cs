/*
 * Keeps an array of screen regions for a panel and rebuilds it in Layout2 whenever the split mode
 * changes, the panel resizes or the split line is dragged. A mouse press either starts a drag of
 * the line between two side-by-side regions or selects the region under it. Painting frames the
 * selected region when there is more than one, and three events report mode, selection and size
 * changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// A panel split into the screen regions of the open cameras, by SplitMode: one region, or two
    /// side by side divided at the split line (which can be dragged), or a small second region
    /// over the first (TwoAdd). A click selects a region.
    /// </summary>
    public class ScreenPanel : Panel
    {
        private SplitMode splitMode = SplitMode.Single;
        private int selectedRectIndex;
        private bool dragging;

        public event EventHandler SplitModeChanged;
        public event EventHandler SelectedSplitRectIndexChanged;
        public event EventHandler SplitRectSizeChanged;

        public ScreenPanel()
        {
            DoubleBuffered = true;
            ShowFrame = true;
            SplitLineWidth = 4f;
            // The panel starts with one region covering the client area, so Rectangles is set
            // before any layout.
            Rectangles = new[] { ClientRectangle };
        }

        /// <summary>The regions, in camera order.</summary>
        public Rectangle[] Rectangles { get; private set; }

        /// <summary>Whether the selected region gets a frame drawn round it.</summary>
        public bool ShowFrame { get; set; }

        /// <summary>Where the split line of two side-by-side regions runs (X); 0 puts it in the middle.</summary>
        public Point SplitLinePoint { get; set; }

        public float SplitLineWidth { get; set; }

        public SplitMode SplitMode
        {
            get { return splitMode; }
            set
            {
                if (splitMode == value)
                    return;
                splitMode = value;
                // A new mode drops any dragged split position, so Two starts split in the middle.
                SplitLinePoint = Point.Empty;
                Layout2();
                SplitModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedRectIndex
        {
            get { return selectedRectIndex; }
            set
            {
                // Out-of-range or unchanged indices are ignored, so the event fires only on a real
                // change.
                if (value < 0 || value >= Rectangles.Length || value == selectedRectIndex)
                    return;
                selectedRectIndex = value;
                Invalidate();
                SelectedSplitRectIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Layout2()
        {
            Rectangle r = ClientRectangle;
            int line = (int)SplitLineWidth;
            switch (splitMode)
            {
                case SplitMode.Two:
                    // A split point outside (0, width) falls back to the middle.
                    int x = SplitLinePoint.X > 0 && SplitLinePoint.X < r.Width ? SplitLinePoint.X : r.Width / 2;
                    // The two regions share the line width: with width 1000, x 500 and a 4-pixel
                    // line they span 0–498 and 502–1000, and an odd width gives the right side the
                    // larger half.
                    Rectangles = new[] { new Rectangle(0, 0, x - line / 2, r.Height), new Rectangle(x + (line + 1) / 2, 0, r.Width - x - (line + 1) / 2, r.Height) };
                    break;
                case SplitMode.TwoAdd:
                    // The second region is a quarter-size overlay in the bottom-right corner of
                    // the full first one.
                    Rectangles = new[] { r, new Rectangle(r.Width * 3 / 4, r.Height * 3 / 4, r.Width / 4, r.Height / 4) };
                    break;
                default:
                    Rectangles = new[] { r };
                    break;
            }
            // This keeps the selection valid when the region count drops, for example from Two
            // back to Single.
            if (selectedRectIndex >= Rectangles.Length)
                selectedRectIndex = 0;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Layout2();
            SplitRectSizeChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool OnSplitLine(Point p)
        {
            // This is true only in the gap the line width leaves between the two regions' edges.
            return splitMode == SplitMode.Two && Rectangles.Length == 2 && p.X >= Rectangles[0].Right && p.X <= Rectangles[1].Left;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (OnSplitLine(e.Location))
            {
                dragging = true;
                return;
            }
            // The search runs from the last region so the TwoAdd overlay wins over the full region
            // beneath it.
            for (int i = Rectangles.Length - 1; i >= 0; i--)
            {
                if (Rectangles[i].Contains(e.Location))
                {
                    SelectedRectIndex = i;
                    break;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = dragging || OnSplitLine(e.Location) ? Cursors.VSplit : Cursors.Default;
            // Only positions strictly inside the panel are taken, matching Layout2's own range
            // check.
            if (dragging && e.X > 0 && e.X < Width)
            {
                SplitLinePoint = new Point(e.X, 0);
                Layout2();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragging)
            {
                dragging = false;
                // The size event fires once on release rather than on every move.
                SplitRectSizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ShowFrame && Rectangles.Length > 1)
            {
                // The frame is inset by half the pen width so the stroke stays inside the region.
                using (Pen pen = new Pen(Color.Orange, SplitLineWidth))
                    e.Graphics.DrawRectangle(pen, Rectangle.Inflate(Rectangles[selectedRectIndex], -(int)(SplitLineWidth / 2), -(int)(SplitLineWidth / 2)));
            }
        }
    }
}
