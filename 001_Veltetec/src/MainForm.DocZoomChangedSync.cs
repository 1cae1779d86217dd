/*
 * Handles zoom-changed events from the numbered pnDoc drawing controls. Each handler stores the
 * new zoom in frame.DocZoomValue under its own slot and shows it on the lower toolbar slider,
 * which is given a 5–200 range. While it does this, the slider's TrackValueChaned handler is
 * detached so the change made in code does not re-enter DocTezoom_ValueChaned. Handlers 1–3 and
 * 5–9 also call DisplayKodrawZoomValueZoomChanged, which can replace the form1ssss popup and
 * restart its background thread. Handlers 1–3, 5–9 and 28–35 also copy the slider state to
 * trackZoom when UI_mode is 1, while handlers 10–27 update only the toolbar.
 */
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Data;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Net.NetworkInformation;
using log4net;
using Application = System.Windows.Forms.Application;

using DataTable = System.Data.DataTable;
using Newtonsoft.Json;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// 检测并显示文档大小
        /// </summary>
        private void DisplayKodrawZoomValueZoomChanged()
        {
            // Any exception from the steps below, such as an out-of-range SelectedWindowIndex on
            // KoWindows, is caught and logged, so it never propagates back into the zoom event
            // handler that called this method.
            try
            {

                // The popup path runs only when wnds is on screen number 1 and its selected window
                // is visible. If either test fails, the else-if branch below handles the case
                // where the main form is hidden.
                if (wnds.ScreenNumber == 1 && (wnds.KoWindows[wnds.SelectedWindowIndex].Visible))
                {
                    // 检查
                    if (IsDOCWM_MOUSEWHEEL)
                    {
                        // 检查
                        IsDOCWM_MOUSEWHEEL = false;

                        // Only one zoom thread is kept in ZoomRunTimeoThread, so any previous one
                        // is aborted before its replacement is created. Otherwise two
                        // Tread_oomRunTimeo threads could act on the same popup.
                        if (ZoomRunTimeoThread != null)
                            ZoomRunTimeoThread.Abort();

                        // A previous popup is closed only if it exists and is not yet disposed.
                        // Calling Close on a disposed form would throw, which would then land in
                        // the catch block.
                        if (form1ssss != null)
                            if (!form1ssss.IsDisposed)
                                form1ssss.Close();

                        // A fresh form1ssss is created each time, and Form1ssssInint runs before
                        // Show, so it acts on the new instance before it appears.
                        form1ssss = new Form1ssss();
                        Form1ssssInint();
                        form1ssss.Show(this);

                        // IsBackground is set before Start, so this thread does not keep the
                        // process alive when the application exits.
                        ZoomRunTimeoThread = new Thread(Tread_oomRunTimeo);
                        ZoomRunTimeoThread.IsBackground = true;
                        ZoomRunTimeoThread.Start();
                    }
                }
                else if (!this.Visible)
                {
                    // This branch is reached only when the main form is hidden. Even then, nothing
                    // happens unless IsFullScreen is set.
                    if (IsFullScreen)
                    {
                        // Unlike the first branch, this one does not test IsDOCWM_MOUSEWHEEL. It
                        // just clears it, so every zoom change in full screen with the form hidden
                        // rebuilds the popup and thread.
                        IsDOCWM_MOUSEWHEEL = false;

                        if (ZoomRunTimeoThread != null)
                            ZoomRunTimeoThread.Abort();

                        if (form1ssss != null)
                            if (!form1ssss.IsDisposed)
                                form1ssss.Close();

                        form1ssss = new Form1ssss();
                        Form1ssssInint();
                        // The popup is shown with no owner and then made TopMost. This branch only
                        // runs while the main form itself is not visible.
                        form1ssss.Show();
                        form1ssss.TopMost = true;

                        ZoomRunTimeoThread = new Thread(Tread_oomRunTimeo);
                        ZoomRunTimeoThread.IsBackground = true;
                        ZoomRunTimeoThread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Two entries are written: a fixed marker string and then the full exception text
                // with its stack trace. After that the exception is swallowed.
                writeLog("errror955=1");
                writeLog(ex.ToString());
            }
        }


        /// <summary>
        /// Handles zoom changes from control 1 and stores the zoom in slot 1 of frame.DocZoomValue.
        /// The steps run in a fixed order: set the slider range, detach the slider handler, store
        /// the value, refresh the popup, reattach the handler, then optionally mirror to trackZoom.
        /// </summary>
        private void pnDoc1_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            // The handler exits before touching any state when wnds is on screen 1 and its
            // selected video player is visible. In that case neither DocZoomValue[1] nor the
            // sliders change. The other handlers have no such early return.
            if (wnds.ScreenNumber == 1 && (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible))
                return;

            // The range is set before Value is assigned, so a zoom such as 150 falls inside the
            // 5–200 range when it is written. Max is set before Min on every call.
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            // A new EventHandler for the same instance method compares equal to the one already
            // attached, so this removal really detaches it. The later += reattaches it, which
            // keeps exactly one subscription as long as the add and remove stay paired.
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            // In a chained assignment, the value stored in DocZoomValue[1] is the value assigned
            // to Tezoom.Value, not a fresh read of that property. If e.nZoom is 250,
            // DocZoomValue[1] receives 250 whatever Tezoom.Value ends up holding.
            frame.DocZoomValue[1] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            // The popup refresh happens while DocTezoom_ValueChaned is still detached, so any
            // slider change it causes is not routed back into that handler.
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            // The second slider is updated only when UI_mode is 1. In other modes trackZoom keeps
            // its previous range and value.
            if (UI_mode == 1)
            {
                // trackZoom's own handler is detached in the same way, so copying values in code
                // does not fire trackZoom_TrackValueChaned and echo the zoom back.
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                // Min and Max are copied before Value, and Value is read back from Tezoom rather
                // than taken from e.nZoom. So trackZoom gets whatever the toolbar slider actually
                // holds after its range was applied.
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Same steps as the control 1 handler, but for slot 2 and without the early return. It
        /// also refreshes the popup and mirrors to trackZoom when UI_mode is 1.
        /// </summary>
        private void pnDoc2_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            // DocZoomValue[2] gets e.nZoom through the chained assignment. For example, a zoom of
            // 75 sets both slot 2 and the toolbar slider to 75.
            frame.DocZoomValue[2] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 3, writing slot 3. It follows the control 2 steps exactly: range,
        /// detach, store, popup refresh, reattach, then the optional trackZoom mirror.
        /// </summary>
        private void pnDoc3_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[3] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 35. It stores into slot 35 and mirrors to trackZoom when UI_mode is
        /// 1, but it does not call DisplayKodrawZoomValueZoomChanged, so zooming here never creates
        /// or replaces the popup.
        /// </summary>
        private void pnDoc35_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[35] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            // The toolbar handler is reattached right after the store, because there is no popup
            // refresh between the two steps in this group of handlers (28–35).
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 34, writing slot 34. Same as control 35: toolbar and optional
        /// trackZoom update, with no popup.
        /// </summary>
        private void pnDoc34_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[34] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 33, writing slot 33, with the same toolbar and optional trackZoom
        /// update and no popup refresh.
        /// </summary>
        private void pnDoc33_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[33] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 32, writing slot 32. Its steps match controls 33–35.
        /// </summary>
        private void pnDoc32_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[32] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 31. Unlike its neighbours, it indexes DocZoomValue with the
        /// CR_INVALID_DATA constant rather than a numeric literal, so the slot it writes is
        /// whatever that constant holds.
        /// </summary>
        private void pnDoc31_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            // The slider still receives e.nZoom as usual. Only the DocZoomValue index here differs
            // from the numbered pattern used by the other handlers.
            frame.DocZoomValue[CR_INVALID_DATA] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 30, writing slot 30, with the toolbar update and the
        /// UI_mode-dependent trackZoom mirror but no popup.
        /// </summary>
        private void pnDoc30_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[30] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 29, writing slot 29. It updates the toolbar and, in UI_mode 1,
        /// trackZoom.
        /// </summary>
        private void pnDoc29_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[29] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 28, writing slot 28. It is the lowest-numbered handler in the group
        /// that mirrors to trackZoom without refreshing the popup.
        /// </summary>
        private void pnDoc28_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[28] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);

            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// From control 27 down to control 10, the handlers only store the zoom and update the
        /// toolbar slider. Even when UI_mode is 1, trackZoom is not touched here, so it can show a
        /// different value from Tezoom after these controls zoom.
        /// </summary>
        private void pnDoc27_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            // Slot 27 and the toolbar slider both get e.nZoom, with DocTezoom_ValueChaned detached
            // for the duration of the write.
            frame.DocZoomValue[27] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 26, writing slot 26. It updates the toolbar only.
        /// </summary>
        private void pnDoc26_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[26] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 25, writing slot 25. It updates the toolbar only.
        /// </summary>
        private void pnDoc25_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[25] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }


        /// <summary>
        /// Handler for control 24, writing slot 24, with the same detach, store and reattach
        /// sequence.
        /// </summary>
        private void pnDoc24_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[24] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 23, writing slot 23. It updates the toolbar only.
        /// </summary>
        private void pnDoc23_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[23] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 22, writing slot 22. It updates the toolbar only.
        /// </summary>
        private void pnDoc22_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[22] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 21, writing slot 21. It updates the toolbar only.
        /// </summary>
        private void pnDoc21_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[21] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 20, writing slot 20. It updates the toolbar only.
        /// </summary>
        private void pnDoc20_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[20] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 19, writing slot 19. It updates the toolbar only.
        /// </summary>
        private void pnDoc19_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[19] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 18, writing slot 18. It updates the toolbar only.
        /// </summary>
        private void pnDoc18_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[18] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 17, writing slot 17. It updates the toolbar only.
        /// </summary>
        private void pnDoc17_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[17] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 16, writing slot 16. It updates the toolbar only.
        /// </summary>
        private void pnDoc16_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[16] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 15, writing slot 15. It updates the toolbar only.
        /// </summary>
        private void pnDoc15_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[15] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 14, writing slot 14. It updates the toolbar only.
        /// </summary>
        private void pnDoc14_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[14] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 13, writing slot 13. It updates the toolbar only.
        /// </summary>
        private void pnDoc13_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[13] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 12, writing slot 12. It updates the toolbar only.
        /// </summary>
        private void pnDoc12_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[12] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 11, writing slot 11. It updates the toolbar only.
        /// </summary>
        private void pnDoc11_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[11] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// Handler for control 10, writing slot 10. It is the last of the handlers that update the
        /// toolbar only.
        /// </summary>
        private void pnDoc10_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[10] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
        }

        /// <summary>
        /// From control 9 down to control 5, the handlers follow the full pattern of controls 2 and
        /// 3. They store the value, refresh the popup while the toolbar handler is detached, and
        /// mirror to trackZoom in UI_mode 1.
        /// </summary>
        private void pnDoc9_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[9] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            // The popup refresh comes before the reattach, as in handlers 1–3. Any slider change
            // made during the refresh therefore does not reach DocTezoom_ValueChaned.
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
            // As in the other mirroring handlers, trackZoom copies Min, Max and then Value from
            // Tezoom, with its own handler detached so the copy does not fire it.
            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 8, writing slot 8. It runs the full sequence: store, popup refresh,
        /// reattach, then the optional trackZoom mirror.
        /// </summary>
        private void pnDoc8_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[8] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 7, writing slot 7. Its steps are identical to those for control 8.
        /// </summary>
        private void pnDoc7_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[7] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 6, writing slot 6. It refreshes the popup and mirrors to trackZoom
        /// when UI_mode is 1.
        /// </summary>
        private void pnDoc6_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[6] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }

        /// <summary>
        /// Handler for control 5, writing slot 5. It is the last handler in the file and follows
        /// the same full sequence as controls 6–9.
        /// </summary>
        private void pnDoc5_OnZoomChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[5] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
            if (UI_mode == 1)
            {
                this.trackZoom.TrackValueChaned -= new EventHandler(this.trackZoom_TrackValueChaned);
                this.trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                this.trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                this.trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                this.trackZoom.TrackValueChaned += new EventHandler(this.trackZoom_TrackValueChaned);
            }
        }
    }
}
