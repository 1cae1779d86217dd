/*
 * Lays out the first ScreenNumber panels of KoWindows as a grid that fills mainPanel and hides the
 * rest. The constructor hides every window, adds any window without a parent to mainPanel and
 * hooks Resize so the grid follows the panel's size. It then sets ScreenNumber to 1, which runs
 * the first layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Splits a panel into ScreenNumber windows (the given panels) laid out in a grid, for the
    /// pulled streams.
    /// </summary>
    public class splScreenR
    {
        private readonly Panel mainPanel;
        private int screenNumber;

        public splScreenR(Panel mainPanel, Panel[] windows)
        {
            this.mainPanel = mainPanel;
            KoWindows = new List<Panel>(windows);
            foreach (Panel window in windows)
            {
                window.Visible = false;
                if (window.Parent == null)
                    mainPanel.Controls.Add(window);
            }
            mainPanel.Resize += (s, e) => LayoutWindows();
            ScreenNumber = 1;
        }

        public List<Panel> KoWindows { get; private set; }

        /// <summary>Whether an operation applies to every shown window.</summary>
        public bool BindWindow { get; set; }

        public int ScreenNumber
        {
            get { return screenNumber; }
            set
            {
                // Clamps to the range 1 through the window count. With four windows, 0 gives 1 and
                // 9 gives 4.
                screenNumber = Math.Max(1, Math.Min(value, KoWindows.Count));
                LayoutWindows();
            }
        }

        public List<int> VisibleWindowIndex
        {
            get { return Enumerable.Range(0, screenNumber).ToList(); }
        }

        private void LayoutWindows()
        {
            // Builds a near-square grid. Five windows give 3 columns and (5+2)/3 = 2 rows; on a
            // 900x600 panel each cell is 300x300, and window 4 sits at (300, 300).
            int columns = (int)Math.Ceiling(Math.Sqrt(screenNumber));
            int rows = (screenNumber + columns - 1) / columns;
            Size cell = new Size(mainPanel.ClientSize.Width / columns, mainPanel.ClientSize.Height / Math.Max(1, rows));
            for (int i = 0; i < screenNumber; i++)
                KoWindows[i].Bounds = new Rectangle(i % columns * cell.Width, i / columns * cell.Height, cell.Width, cell.Height);
            for (int i = screenNumber; i < KoWindows.Count; i++)
                KoWindows[i].Visible = false;
        }
    }
}
