using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// TipButtons in rows within the bar's width. A click selects the button (the bar's others are cleared), or clears it
    /// when it was selected, as the handlers read it from BtN.Selected; SelfLocking buttons toggle
    /// themselves. The click then makes the button's index the SelectedIndex and raises
    /// SelectedIndexChanged; a click on the button already selected raises it again, so the
    /// same tool can be picked twice. Setting SelectedIndex raises the event when it changes.
    /// </summary>
    public class ToolButtonBar : UserControl
    {
        private int selectedIndex = -1;
        protected readonly List<TipButton> Buttons = new List<TipButton>();

        public event EventHandler SelectedIndexChanged;

        public ToolButtonBar(int count)
        {
            for (int i = 0; i < count; i++)
            {
                int index = i;
                TipButton bt = PanelLayout.Button("Bt" + i);
                bt.Click += (sender, e) =>
                {
                    if (!bt.SelfLocking)
                    {
                        bool selected = !bt.Selected;
                        foreach (TipButton other in Buttons) if (!other.SelfLocking) other.Selected = false;
                        bt.Selected = selected;
                    }
                    if (selectedIndex == index) OnSelectedIndexChanged(EventArgs.Empty);
                    else SelectedIndex = index;
                };
                Buttons.Add(bt);
                Controls.Add(bt);
            }
            Size = new Size(count * 34, 32);
        }

        /// <summary>
        /// The shown controls flow in rows within the bar's width, 2 px apart (a hidden one takes no place);
        /// the bar grows to its last row, so the page around it scrolls where they don't fit. Laid out while shown.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (!Visible) return;
            int x = 0, y = 0, row = 0;
            foreach (Control c in Controls)
            {
                if (!c.Visible) continue;
                if (x > 0 && x + c.Width > Width) { x = 0; y += row + 2; row = 0; }
                c.Location = new Point(x, y);
                x += c.Width + 2;
                row = Math.Max(row, c.Height);
            }
            if (y > 0 && y + row > Height) Height = y + row;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) PerformLayout();
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Plain layout for the tool panels: a 32x32 button, a slider, and a flow of child controls.
    /// </summary>
    internal static class PanelLayout
    {
        internal static TipButton Button(string name)
        {
            return new TipButton { Name = name, Size = new Size(32, 32) };
        }

        internal static TrackEditBarEx Track(string name)
        {
            return new TrackEditBarEx { Name = name, Size = new Size(200, 28) };
        }

        internal static FlowLayoutPanel Fill(Control parent, params Control[] children)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            flow.Controls.AddRange(children);
            parent.Controls.Add(flow);
            return flow;
        }
    }
}
