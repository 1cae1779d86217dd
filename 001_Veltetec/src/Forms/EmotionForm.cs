/*
 * EmotionForm is a tool window kept off the taskbar and filled by a single EmotionContainer. The
 * container draws its Items row by row in ItemSize cells, wrapping after as many whole cells as
 * fit the width. It maps a mouse click back to the same cell and raises ItemClick with that item.
 * Painting and hit-testing both use Columns, so they always agree on the layout.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalreRio;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The emoticon picker (MainForm.ChatFtpAndEmoji.cs fills emotionContainer1 and takes its ItemClick).</summary>
    public class EmotionForm : Form
    {
        public EmotionContainer emotionContainer1;

        public EmotionForm()
        {
            emotionContainer1 = Make<EmotionContainer>("emotionContainer1");
            emotionContainer1.Dock = DockStyle.Fill;
            Controls.Add(emotionContainer1);
            ClientSize = new Size(240, 120);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
        }
    }
}

namespace RalreRio
{
    /// <summary>Shows its emoticons in a grid of ItemSize cells and raises ItemClick for the one clicked.</summary>
    public class EmotionContainer : Control
    {
        public List<EmotionItem> Items { get; } = new List<EmotionItem>();
        public Size ItemSize { get; set; } = new Size(32, 32);
        public event EmotionItemMouseEventHandler ItemClick;

        public EmotionContainer()
        {
            // ResizeRedraw repaints the whole control on resize, which is needed because the
            // column count depends on the width; double buffering avoids flicker while the cells
            // redraw.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        private int Columns
        {
            // Example: width 100 with 32-pixel cells gives 3 columns. A width narrower than one
            // cell gives 0, which is clamped to 1 so that the division and modulo in painting and
            // clicking never divide by zero.
            get { return System.Math.Max(1, ClientSize.Width / ItemSize.Width); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Items.Count; i++)
            {
                // With 3 columns, item 4 lands in column 1, row 1, which is the cell at (32, 32).
                Rectangle cell = new Rectangle(i % Columns * ItemSize.Width, i / Columns * ItemSize.Height, ItemSize.Width, ItemSize.Height);
                // An item with a null Image leaves its cell blank but still takes its slot.
                if (Items[i].Image != null) e.Graphics.DrawImage(Items[i].Image, cell);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // A click at (70, 40) with 32-pixel cells and 3 columns gives column 2 and row 1, so
            // index 1*3+2 = 5.
            int column = e.X / ItemSize.Width, index = e.Y / ItemSize.Height * Columns + column;
            // The column check drops clicks to the right of the last whole column, which would
            // otherwise map to the next row's items; clicks past the last item are ignored.
            if (column < Columns && index >= 0 && index < Items.Count)
                ItemClick?.Invoke(this, new EmotionItemMouseClickEventArgs(Items[index]));
        }
    }
}
