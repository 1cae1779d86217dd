using System;

namespace Veltetec.oComponent
{
    /// <summary>
    /// oButton that shows its Text as a tooltip while the mouse is over it.
    /// </summary>
    public class TipButton : oButton
    {
        private static readonly ToolTipEx toolTip = new ToolTipEx();

        /// <summary>Show Text as a tooltip while the mouse is over the button.</summary>
        public bool IsToolTipEx_ { get; set; } = true;

        protected override void OnMouseEnter(EventArgs e)
        {
            if (IsToolTipEx_ && !string.IsNullOrEmpty(Text))
            {
                toolTip.Text = Text;
                toolTip.Show(Text, this, Width / 2, Height + 2, 3000);
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            toolTip.Hide(this);
            base.OnMouseLeave(e);
        }
    }
}
