using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AForge.Controls;
using AxKoDrawLib;

namespace Veltetec
{
    /// <summary>
    /// The video/document windows of a panel: one drawing canvas (AxKoDraw) per window, with the
    /// video player, the window number label and the user-name label that go with it. ScreenNumber
    /// windows are shown in a grid; a click on one selects it.
    /// </summary>
    public class KoWindow
    {
        public enum LockedStyle
        {
            LKS_NONE = 0,
            None = LKS_NONE,
            LKS_ROTATE_ALL = 1,
        }

        private readonly Panel panel;
        private int screenNumber;
        private int selectedWindowIndex;

        public List<AxKoDraw> KoWindows { get; private set; }
        public List<VideoSourcePlayer> VideoSourPlayerlist { get; private set; }
        /// <summary>Per window, the number of the file it shows (starts as the window's number, from 1).</summary>
        public List<Label> listLabel { get; private set; }
        /// <summary>Per window, the name of the user whose camera it shows.</summary>
        public List<Label> lbDisplayUserNameList { get; private set; }

        public LockedStyle Locked_Style { get; set; }
        /// <summary>Whether an operation applies to every shown window rather than the selected one.</summary>
        public bool BindWindow { get; set; }
        public int sizeChang { get; set; }
        public bool IsSelectNO_Visible { get; set; }
        /// <summary>The picture path of the teacher camera's window.</summary>
        public string T_PicPath_ { get; set; }

        public KoWindow(Panel panel, AxKoDraw[] draws)
        {
            this.panel = panel;
            KoWindows = new List<AxKoDraw>(draws);
            VideoSourPlayerlist = new List<VideoSourcePlayer>();
            listLabel = new List<Label>();
            lbDisplayUserNameList = new List<Label>();
            for (int i = 0; i < draws.Length; i++)
            {
                int index = i;
                var player = new VideoSourcePlayer { Visible = false };
                var number = new Label { Text = (i + 1).ToString(), AutoSize = true, Visible = false };
                var user = new Label { Text = "", AutoSize = true, Visible = false };
                VideoSourPlayerlist.Add(player);
                listLabel.Add(number);
                lbDisplayUserNameList.Add(user);
                panel.Controls.Add(number);
                panel.Controls.Add(user);
                panel.Controls.Add(player);
                if (draws[i].Parent == null)
                    panel.Controls.Add(draws[i]);
                draws[i].Click += (s, e) => SelectedWindowIndex = index;
                player.Click += (s, e) => SelectedWindowIndex = index;
            }
            panel.Resize += (s, e) => LayoutWindows();
            ScreenNumber = 1;
            // The first window's player is shown, as a player control is; the program hides it
            // where it shows the canvas alone.
            VideoSourPlayerlist[0].Visible = true;
        }

        /// <summary>How many windows are shown (1 to the number of canvases).</summary>
        public int ScreenNumber
        {
            get { return screenNumber; }
            set
            {
                screenNumber = Math.Max(1, Math.Min(value, KoWindows.Count));
                if (selectedWindowIndex >= screenNumber)
                    selectedWindowIndex = 0;
                LayoutWindows();
            }
        }

        public int SelectedWindowIndex
        {
            get { return selectedWindowIndex; }
            set
            {
                if (value < 0 || value >= KoWindows.Count)
                    return;
                selectedWindowIndex = value;
                for (int i = 0; i < KoWindows.Count; i++)
                    listLabel[i].ForeColor = i == value ? Color.Orange : Color.White;
            }
        }

        /// <summary>The indices of the shown windows.</summary>
        public List<int> VisibleWindowIndex
        {
            get { return Enumerable.Range(0, screenNumber).ToList(); }
        }

        /// <summary>The windows an operation applies to: every shown one when bound, else the selected one.</summary>
        public List<int> OperationWindowIndex
        {
            get { return BindWindow ? VisibleWindowIndex : new List<int> { selectedWindowIndex }; }
        }

        private void LayoutWindows()
        {
            int columns = (int)Math.Ceiling(Math.Sqrt(screenNumber));
            int rows = (screenNumber + columns - 1) / columns;
            Size cell = new Size(panel.ClientSize.Width / columns, panel.ClientSize.Height / Math.Max(1, rows));
            for (int i = 0; i < KoWindows.Count; i++)
            {
                bool shown = i < screenNumber;
                Rectangle r = new Rectangle(i % columns * cell.Width, i / columns * cell.Height, cell.Width, cell.Height);
                KoWindows[i].Visible = shown;
                listLabel[i].Visible = lbDisplayUserNameList[i].Visible = shown && screenNumber > 1;
                if (!shown)
                    continue;
                KoWindows[i].Bounds = r;
                VideoSourPlayerlist[i].Bounds = r;
                listLabel[i].Location = new Point(r.Left + 4, r.Top + 4);
                lbDisplayUserNameList[i].Location = new Point(r.Left + 4, r.Bottom - lbDisplayUserNameList[i].Height - 4);
                listLabel[i].BringToFront();
                lbDisplayUserNameList[i].BringToFront();
            }
        }
    }
}
