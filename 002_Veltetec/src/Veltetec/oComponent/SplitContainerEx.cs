using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// SplitContainer with a collapse button in the middle of its splitter: a click on it pushes
    /// Panel2 together or opens it again at the size it had.
    /// </summary>
    public class SplitContainerEx : SplitContainer
    {
        private const int ButtonLength = 40;
        private CollapseStatus collapseStatus = CollapseStatus.Normal;

        /// <summary>
        /// Size of Panel2 (from the far edge to the splitter) to restore when the container opens
        /// again.
        /// </summary>
        public int befor_Collapse_SplitterDistance;

        /// <summary>
        /// Raised after a click on the collapse button changed the collapse state.
        /// </summary>
        public event EventHandler OnClickCollapseButtonEnd;

        /// <summary>
        /// Whether the user may drag the splitter.
        /// </summary>
        public bool EnableDragSplitterLine
        {
            get { return !IsSplitterFixed; }
            set { IsSplitterFixed = !value; }
        }

        public CollapseStatus CollapseStatus
        {
            get { return collapseStatus; }
            set
            {
                int length = Orientation == Orientation.Vertical ? Width : Height;
                if (collapseStatus == CollapseStatus.Normal && value != CollapseStatus.Normal)
                    befor_Collapse_SplitterDistance = length - SplitterDistance;
                collapseStatus = value;
                int distance = SplitterDistance;
                if (value == CollapseStatus.ForwardCollapse || value == CollapseStatus.Right)
                    distance = length - SplitterWidth - Panel2MinSize;
                else if (befor_Collapse_SplitterDistance > 0)
                    distance = length - befor_Collapse_SplitterDistance;
                if (distance >= Panel1MinSize && distance <= length - SplitterWidth - Panel2MinSize)
                    SplitterDistance = distance;
                Invalidate();
            }
        }

        private Rectangle CollapseButtonRect
        {
            get
            {
                Rectangle s = SplitterRectangle;
                return Orientation == Orientation.Vertical
                    ? new Rectangle(s.X, s.Y + (s.Height - ButtonLength) / 2, s.Width, ButtonLength)
                    : new Rectangle(s.X + (s.Width - ButtonLength) / 2, s.Y, ButtonLength, s.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(Brushes.Gray, CollapseButtonRect);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left || !CollapseButtonRect.Contains(e.Location))
                return;
            CollapseStatus = collapseStatus == CollapseStatus.Normal ? CollapseStatus.Right : CollapseStatus.Normal;
            OnClickCollapseButtonEnd?.Invoke(this, EventArgs.Empty);
        }
    }
}
