/*
 * Handles the toolbar and right-click commands that rotate, flip, mirror and zoom either the live
 * camera view or the document canvases, and the commands that fit or leave full-screen mode. Most
 * handlers take one of two paths. When a single screen shows a visible video player, they act on
 * the video stream, or on the camera itself through HTTP requests to its camerasetting_cgi
 * endpoint. Otherwise they act on the KoWindows listed in wnds.OperationWindowIndex. Shared state
 * includes the per-window angles in frame.rotateDegree, the per-window zooms in
 * frame.DocZoomValue, IPCam_rotate_degrees_ for the stream, and the filpValue and mirrorValue
 * fields filled before each camera change. Several handlers detach event handlers while they set
 * linked controls and reattach them afterwards, so a value pushed into one control does not bounce
 * back through another handler.
 */
using AForge.Controls;
using AForge.Video;
using AxKoDrawLib;
using Microsoft.Win32;
using Newtonsoft.Json;
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO.Compression;
using System.Management;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using AForge;
using OpenCvSharp.Extensions;
using SmartRelayDemo;

using SlctP = Veltetec.FrameClass.SlctP;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Microsoft.Office.Core;
using log4net;
using System.Media;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        //20231227 --------------------- 全屏功能
        private void DocmnRightFullScreenFitSizeScale_Click(object sender, EventArgs e)
        {
            // With a video full-screen form open, the video is refitted through
            // FullScreen_SetWindowMode. Otherwise the selected document window's canvas is zoomed
            // and centred.
            if (IsVideoFullScreen == true)
            {
                // Update repaints any invalidated areas of the full-screen form before the window
                // mode is changed.
                fullscreenform.Update();
                Point sz_pos = new Point();
                Size sz_size = new Size();
                // Asks for FitSize mode for a FullScreen_Video_Width by FullScreen_Video_Height
                // video. sz_pos and sz_size are passed by ref to FullScreen_SetWindowMode.
                int iret = FullScreen_SetWindowMode(IPCamZoomMode.FitSize, FullScreen_Video_Width, FullScreen_Video_Height, 0, ref sz_pos, ref sz_size);
                // Only a camera whose parent window handle is the full-screen panel is retargeted.
                // A camera drawn anywhere else keeps its region and mode.
                if (selectedCam != null)
                {
                    if (selectedCam.HwndParent == fullscreenform.FullScreenPanel.Handle)
                    {
                        // The camera's preview region becomes the panel's whole client area, its
                        // status Previewing and its mode FitSizeFill, so the stream fills the
                        // refitted panel.
                        selectedCam.PreRegion = fullscreenform.FullScreenPanel.ClientRectangle;
                        selectedCam.VideoStatus = VideoStatus.Previewing;
                        selectedCam.WndMode = ZoomMode.FitSizeFill;
                    }
                }
            }
            else
            {

                // Uses the same KoCanvasZoom(-1, 300) and KoCenterCanvas(0) pair that the quit
                // handler below applies when leaving document full screen.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);

            }
        }

        private void DocmnRightFullScreenQuit_Click(object sender, EventArgs e)
        {

            Console.WriteLine("20231227--------------- 进入退出");
            // Any exception is caught, and only its stack trace goes to the console. A failure
            // part way through leaves the remaining steps undone.
            try
            {
                if (IsVideoFullScreen == true)
                {
                    Console.WriteLine("20231227--------------- 退出1");
                    // The video full-screen case is handled entirely by CloseVideoFullScreenForm.
                    // None of the document steps below run.
                    CloseVideoFullScreenForm();
                }
                else
                {
                    Console.WriteLine("20231227--------------- 退出2");

                    // The main form is made visible and repainted before the selected KoWindow
                    // leaves full screen with KoSetFullScreen(0). Its canvas is then zoomed and
                    // centred.
                    this.Visible = true;
                    this.Refresh();
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                    // Clearing IsFullScreen marks document full screen as ended for the rest of
                    // MainForm.
                    IsFullScreen = false;

                    // The four right-menu items are unhooked from the full-screen handlers, so
                    // after leaving full screen their clicks no longer run these actions.
                    mnRightFullScreenFitWidthScale.Click -= new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
                    mnRightFullScreenActual.Click -= new EventHandler(DocmnRightFullScreenActual_Click);
                    mnRightFullScreenFitSizeScale.Click -= new EventHandler(DocmnRightFullScreenFitSizeScale_Click);
                    mnRightFullScreenQuit.Click -= new EventHandler(DocmnRightFullScreenQuit_Click);

                    // The change handler is detached while SelectedIndex is set to 2, so
                    // tsComboBox_changeScreen_SelectedIndexChanged does not run for this
                    // programmatic change. It is then attached again.
                    DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndexChanged -= new EventHandler(tsComboBox_changeScreen_SelectedIndexChanged);
                    DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndex = 2;
                    DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndexChanged += new EventHandler(tsComboBox_changeScreen_SelectedIndexChanged);
                    CloseOtherForm();
                    Console.WriteLine("20231227--------------- 退出3");
                    // An existing, undisposed fulltoolform is closed and replaced by a new
                    // instance, which FullToolFormInit sets up before it is shown. If fulltoolform
                    // is null or already disposed, no new one is created.
                    if (fulltoolform != null)
                    {
                        if (fulltoolform.IsDisposed == false)
                        {
                            fulltoolform.Close();
                            fulltoolform = new FullToolForm();
                            FullToolFormInit();
                            fulltoolform.Show();

                        }
                    }
                    Console.WriteLine("20231227--------------- 退出5");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
        }

        //20231128
        private void VideoTeRotate1_ValueChaned(object sender, EventArgs e)
        {
            // Copies the video rotate slider's value into TeRotate, keeping the two rotate
            // controls in step.
            DoctheLowerToolbar.TeRotate.Value = DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value;

        }
        private void DocTeRotate_ValueChaned(object sender, EventArgs e)
        {
            // Rotates the selected document canvas to TeRotate's angle. The angle is then stored
            // in frame.rotateDegree under the index parsed from that window's label text;
            // int.Parse throws if the text is not an integer.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasRotate(DoctheLowerToolbar.TeRotate.Value);
            int matchIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
            frame.rotateDegree[matchIndex] = DoctheLowerToolbar.TeRotate.Value;
            // VideoTeRotate1_ValueChaned is detached while the video slider is set, because that
            // handler would copy the value straight back into TeRotate. It is reattached
            // afterwards.
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned -= new EventHandler(VideoTeRotate1_ValueChaned);
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value = DoctheLowerToolbar.TeRotate.Value;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned += new EventHandler(VideoTeRotate1_ValueChaned);
        }

        /// <summary>
        /// Steps an angle in -180..180 to the next multiple of 90 counterclockwise, treating 180
        /// and -180 as one position. Traces: 0 gives -90, -90 gives -180, -180 gives 90, and 90
        /// gives 0. Angles in between snap, so -45 gives -90, 45 gives 0 and 135 gives 90. 180
        /// falls in the last range and gives 90. Values outside -180..180 are returned unchanged.
        /// </summary>
        int CounterClockwise(int Degree)
        {
            if (Degree > -90 && Degree <= 0) Degree = -90;
            else if (Degree > -180 && Degree <= -90) Degree = -180;
            else if (Degree == -180) Degree = 90;
            else if (Degree > 0 && Degree <= 90) Degree = 0;
            else if (Degree > 90 && Degree <= 180) Degree = 90;
            return Degree;
        }

        /// <summary>
        /// Steps an angle to the next multiple of 90 clockwise. Traces: 0 gives 90, 90 gives 180,
        /// 180 gives -90 and -90 gives 0. -180 also gives -90, as the same position as 180. Angles
        /// in between snap forward, so -45 gives 0 and 135 gives 180. Values outside -180..180 are
        /// returned unchanged.
        /// </summary>
        int Clockwise(int Degree)
        {
            if (Degree >= -90 && Degree < 0) Degree = 0;
            else if (Degree >= -180 && Degree < -90) Degree = -90;
            else if (Degree >= 0 && Degree < 90) Degree = 90;
            else if (Degree >= 90 && Degree < 180) Degree = 180;
            else if (Degree == 180) Degree = -90;
            return Degree;
        }
        /// <summary>
        /// Turns the view by 90 degrees: Flip index 0 turns counterclockwise and index 1 clockwise.
        /// FindControlSeting runs first, and every KoWindow is put into function mode 6, before
        /// either the stream or the canvases are rotated.
        /// </summary>
        private void DocFlit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FindControlSeting();
            foreach (AxKoDraw draw in wnds.KoWindows)
            {
                draw.KoSetFunctionMode(6);
            }
            int matchIndex = 0;
            switch (DoctheLowerToolbar.Flip.SelectedIndex)
            {
                case 0:
                    // Stream path, taken only when one screen is shown and the selected window's
                    // video player is visible.
                    if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true && wnds.ScreenNumber == 1)
                    {
                        // IPCam_rotate_degrees_ stays in {0, 90, 180, 270}. A value of 0 or less
                        // is first raised to 360, so 0 becomes 270, 270 becomes 180 and 90 becomes
                        // 0.
                        if (IPCam_rotate_degrees_ <= 0) IPCam_rotate_degrees_ = 360;
                        IPCam_rotate_degrees_ -= 90;
                        // isBlack_peanl is docked to fill and brought to front to cover the area
                        // while the player is resized and moved. It is hidden again at the end of
                        // this branch.
                        isBlack_peanl.Visible = true;
                        isBlack_peanl.Dock = DockStyle.Fill;
                        isBlack_peanl.BringToFront();
                        // The SizeChanged handler is detached from every player while the selected
                        // one is resized, so wnds_VideoSourPlayerlist_SizeChanged does not run on
                        // the intermediate sizes. It is attached again once the final size is set.
                        for (int listi = 0; listi < wnds.VideoSourPlayerlist.Count; listi++)
                        {
                            wnds.VideoSourPlayerlist[listi].SizeChanged -= new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                        }
                        for (int listi = 0; listi < wnds.VideoSourPlayerlist.Count; listi++)
                        {
                            wnds.VideoSourPlayerlist[listi].SizeChanged -= new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                        }
                        // At 90 or 270 degrees the picture lies on its side, so the player takes
                        // ddMainHeight as its width and ddMainWidth as its height. At 0 or 180 the
                        // two are used unswapped.
                        if (IPCam_rotate_degrees_ == 90 || IPCam_rotate_degrees_ == 270)
                        {
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width = ddMainHeight;
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height = ddMainWidth;
                        }
                        else
                        {
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width = ddMainWidth;
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height = ddMainHeight;
                        }

                        // Shrinks the player's size in steps of 0.5 percent, truncated to whole
                        // pixels, until both sides fit Panel2's client area. Example: 1920 by 1080
                        // in a 1600 by 900 panel still fails at a factor of about 0.835 (1603 by
                        // 901). It first fits at about 0.83, giving 1593 by 896. s_zoom rises
                        // after each size is computed, so the kept sizes come from the last pass.
                        float s_width = 1e10f;
                        float s_height = 1e10f;
                        float s_zoom = 0.005f;
                        do
                        {
                            s_width = (int)(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width * (1 - s_zoom));
                            s_height = (int)(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height * (1 - s_zoom));
                            s_zoom = s_zoom + 0.005f;
                        } while (s_width > tabVideoPage.Panel2.ClientRectangle.Width || s_height > tabVideoPage.Panel2.ClientRectangle.Height);
                        // Centres the fitted player in Panel2, with each offset half of the
                        // leftover space. For the example above, (1600 - 1593) / 2 = 3 and (900 -
                        // 896) / 2 = 2.
                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location = new Point((int)(tabVideoPage.Panel2.ClientRectangle.Width - s_width) / 2, (int)(tabVideoPage.Panel2.ClientRectangle.Height - s_height) / 2);
                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Size = new Size((int)s_width, (int)s_height);
                        for (int listi = 0; listi < wnds.VideoSourPlayerlist.Count; listi++)
                        {
                            wnds.VideoSourPlayerlist[listi].SizeChanged += new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                        }
                        // Re-runs the Tezoom handler with its current value now that the player
                        // has its new size.
                        DocTezoom_ValueChaned(DoctheLowerToolbar.Tezoom, null);
                        nt_stream_relay_wrapper relay_obj = PlayerRelays[wnds.SelectedWindowIndex];
                        // The new angle is passed to the stream only when the selected window has
                        // a relay and its pull handle is not zero. Otherwise only the player
                        // layout changes.
                        if (relay_obj != null && relay_obj.pull_handle_ != IntPtr.Zero)
                        {
                            NT.NTSmartPlayerSDK.NT_SP_SetRotation(relay_obj.pull_handle_, IPCam_rotate_degrees_);
                        }
                        isBlack_peanl.Dock = DockStyle.None;
                        isBlack_peanl.Visible = false;
                    }
                    else
                    {
                        // Unlocked windows: TeRotate steps back by 90 and is wrapped. A result
                        // below -180 is raised by 360, so -135 goes to -225 and then 135, while
                        // -90 gives -180. DocTeRotate_ValueChaned is then called directly to
                        // rotate the selected canvas and record the angle.
                        if (wnds.Locked_Style == KoWindow.LockedStyle.None)
                        {
                            matchIndex = DoctheLowerToolbar.TeRotate.Value - 90;
                            if (matchIndex < -180)
                            {
                                DoctheLowerToolbar.TeRotate.Value = 360 - Math.Abs(matchIndex);
                            }
                            else
                            {
                                DoctheLowerToolbar.TeRotate.Value = DoctheLowerToolbar.TeRotate.Value - 90;
                            }
                            DocTeRotate_ValueChaned(DoctheLowerToolbar.TeRotate, null);
                        }
                        else
                        {

                            // Locked windows: each window in OperationWindowIndex has its angle in
                            // frame.rotateDegree stepped with CounterClockwise. The window is then
                            // rotated, zoomed with KoCanvasZoom(-1, 100) and centred.
                            foreach (int i in wnds.OperationWindowIndex)
                            {
                                if (wnds.Locked_Style == KoWindow.LockedStyle.None)
                                {
                                    frame.rotateDegree[i] = CounterClockwise(DoctheLowerToolbar.TeRotate.Value);
                                }
                                else
                                {
                                    frame.rotateDegree[i] = CounterClockwise(frame.rotateDegree[i]);
                                }

                                wnds.KoWindows[i].KoCanvasRotate(frame.rotateDegree[i]);
                                wnds.KoWindows[i].KoCanvasZoom(-1, 100);
                                wnds.KoWindows[i].KoCenterCanvas(0);
                            }
                            // TeRotate then shows the selected window's stored angle, with 180 and
                            // -180 swapped: a stored 180 shows as -180, and a stored -180 as 180.
                            int matchIndex1 = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                            if (frame.rotateDegree[matchIndex1] == 180)
                            {
                                DoctheLowerToolbar.TeRotate.Value = -180;
                            }
                            else if (frame.rotateDegree[matchIndex1] == -180)
                            {
                                DoctheLowerToolbar.TeRotate.Value = 180;
                            }
                            else
                                DoctheLowerToolbar.TeRotate.Value = frame.rotateDegree[matchIndex1];
                        }
                    }
                    break;
                case 1:
                    if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true && wnds.ScreenNumber == 1)
                    {
                        // Clockwise stream step. Adding 90 to 270 exceeds 270 and wraps to 0,
                        // keeping the value in {0, 90, 180, 270}.
                        IPCam_rotate_degrees_ += 90;
                        if (IPCam_rotate_degrees_ > 270) IPCam_rotate_degrees_ = 0;
                        isBlack_peanl.Visible = true;
                        isBlack_peanl.Dock = DockStyle.Fill;
                        isBlack_peanl.BringToFront();
                        for (int listi = 0; listi < wnds.VideoSourPlayerlist.Count; listi++)
                        {
                            wnds.VideoSourPlayerlist[listi].SizeChanged -= new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                        }
                        for (int listi = 0; listi < wnds.VideoSourPlayerlist.Count; listi++)
                        {
                            wnds.VideoSourPlayerlist[listi].SizeChanged -= new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                        }
                        // Same swap of ddMainWidth and ddMainHeight for sideways angles as in the
                        // counterclockwise branch.
                        if (IPCam_rotate_degrees_ == 90 || IPCam_rotate_degrees_ == 270)
                        {
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width = ddMainHeight;
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height = ddMainWidth;
                        }
                        else
                        {
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width = ddMainWidth;
                            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height = ddMainHeight;
                        }
                        // Same 0.5 percent shrink-to-fit loop and centring in Panel2 as the
                        // counterclockwise branch.
                        float s_width = 1e10f;
                        float s_height = 1e10f;
                        float s_zoom = 0.005f;
                        do
                        {
                            s_width = (int)(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width * (1 - s_zoom));
                            s_height = (int)(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height * (1 - s_zoom));
                            s_zoom = s_zoom + 0.005f;
                        } while (s_width > tabVideoPage.Panel2.ClientRectangle.Width || s_height > tabVideoPage.Panel2.ClientRectangle.Height);
                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location = new Point((int)(tabVideoPage.Panel2.ClientRectangle.Width - s_width) / 2, (int)(tabVideoPage.Panel2.ClientRectangle.Height - s_height) / 2);
                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Size = new Size((int)s_width, (int)s_height);
                        for (int listi = 0; listi < wnds.VideoSourPlayerlist.Count; listi++)
                        {
                            wnds.VideoSourPlayerlist[listi].SizeChanged += new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                        }
                        DocTezoom_ValueChaned(DoctheLowerToolbar.Tezoom, null);
                        nt_stream_relay_wrapper relay_obj = PlayerRelays[wnds.SelectedWindowIndex];
                        // As before, only a relay with a non-zero pull handle receives the new
                        // angle.
                        if (relay_obj != null && relay_obj.pull_handle_ != IntPtr.Zero)
                        {
                            NT.NTSmartPlayerSDK.NT_SP_SetRotation(relay_obj.pull_handle_, IPCam_rotate_degrees_);
                        }

                        isBlack_peanl.Dock = DockStyle.None;
                        isBlack_peanl.Visible = false;
                    }
                    else
                    {
                        // Unlocked windows: TeRotate steps forward by 90 and is wrapped. A result
                        // above 180 is lowered by 360, so 135 goes to 225 and then -135, while 90
                        // gives 180.
                        if (wnds.Locked_Style == KoWindow.LockedStyle.None)
                        {
                            matchIndex = DoctheLowerToolbar.TeRotate.Value + 90;
                            if (matchIndex > 180)
                            {
                                DoctheLowerToolbar.TeRotate.Value = -360 + Math.Abs(matchIndex);
                            }
                            else
                            {
                                DoctheLowerToolbar.TeRotate.Value = DoctheLowerToolbar.TeRotate.Value + 90;
                            }
                            DocTeRotate_ValueChaned(DoctheLowerToolbar.TeRotate, null);
                        }
                        else
                        {

                            // Locked windows step their own stored angles with Clockwise, then
                            // rotate, zoom and centre as in the counterclockwise branch.
                            foreach (int i in wnds.OperationWindowIndex)
                            {
                                if (wnds.Locked_Style == KoWindow.LockedStyle.None)
                                {
                                    frame.rotateDegree[i] = Clockwise(DoctheLowerToolbar.TeRotate.Value);
                                }
                                else
                                {
                                    frame.rotateDegree[i] = Clockwise(frame.rotateDegree[i]);
                                }

                                wnds.KoWindows[i].KoCanvasRotate(frame.rotateDegree[i]);
                                wnds.KoWindows[i].KoCanvasZoom(-1, 100);
                                wnds.KoWindows[i].KoCenterCanvas(0);
                            }
                            // TeRotate shows the selected window's stored angle with 180 and -180
                            // swapped, the same mapping as in case 0.
                            int matchIndex1 = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                            if (frame.rotateDegree[matchIndex1] == 180)
                            {
                                DoctheLowerToolbar.TeRotate.Value = -180;
                            }
                            else if (frame.rotateDegree[matchIndex1] == -180)
                            {
                                DoctheLowerToolbar.TeRotate.Value = 180;
                            }
                            else
                                DoctheLowerToolbar.TeRotate.Value = frame.rotateDegree[matchIndex1];
                        }
                    }
                    break;
            }
        }

        public void DoctheLowerToolbar_IPCam_BtHeightMode_VisibleChanged(object sender, System.EventArgs e)
        {
            // bt180 and FitMirror are shown exactly when IPCam_BtHeightMode is shown, tying the
            // camera flip and mirror controls to that button's visibility.
            DoctheLowerToolbar.bt180.Visible = DoctheLowerToolbar.IPCam_BtHeightMode.Visible;
            DoctheLowerToolbar.FitMirror.Visible = DoctheLowerToolbar.IPCam_BtHeightMode.Visible;
        }
        private void DoctheLowerToolbar_bt180_Click(object sender, EventArgs e)
        {
            // Turns the camera image by 180 degrees by setting flip and mirror together on the
            // camera itself. This runs only in single-screen mode with a visible video player and
            // a non-empty Pttp_IP_select.
            if (wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
            {
                if (Pttp_IP_select == "") return;
                // The button stays disabled while the requests run. It is enabled again on each
                // exit after this point, including the early return when the state cannot be read.
                DoctheLowerToolbar.bt180.Enabled = false;
                string url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                filpValue = "";
                mirrorValue = "";
                // Reads the current flip and mirror states using the CameraPassword credential
                // first and CameraOldPassword if that fails. If both reads fail, nothing is
                // changed.
                Boolean flag = GetFilpMirror(url, 2000, ref filpValue, ref mirrorValue);
                if (!flag)
                {
                    url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");
                    filpValue = "";
                    mirrorValue = "";
                    flag = GetFilpMirror(url, 2000, ref filpValue, ref mirrorValue);
                    if (!flag)
                    {
                        DoctheLowerToolbar.bt180.Enabled = true;
                        return;
                    }
                }
                // Only when both states are open (flip compared case-insensitively, mirror
                // exactly) are both closed. Any other combination, such as one open and one
                // closed, opens both.
                if (filpValue.ToLower() == "open" && mirrorValue.ToString() == "open")
                {
                    url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&FliprControl=close";
                    // Each set request is sent with CameraPassword and retried once with
                    // CameraOldPassword if it fails.
                    Boolean flp = SetFilpMirror(url, 2000, "", "");
                    if (!flp)
                    {
                        url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&FliprControl=close";
                        flp = SetFilpMirror(url, 2000, "", "");
                    }
                    url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&MirrorControl=close";
                    flp = SetFilpMirror(url, 2000, "", "");
                    if (!flp)
                    {

                        url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&MirrorControl=close";
                        flp = SetFilpMirror(url, 2000, "", "");
                    }
                }
                else
                {
                    url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&FliprControl=open";
                    Boolean flp = SetFilpMirror(url, 2000, "", "");
                    if (!flp)
                    {
                        url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&FliprControl=open";
                        flp = SetFilpMirror(url, 2000, "", "");
                    }
                    url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&MirrorControl=open";
                    flp = SetFilpMirror(url, 2000, "", "");
                    if (!flp)
                    {
                        url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&MirrorControl=open";
                        flp = SetFilpMirror(url, 2000, "", "");
                    }
                }
                // Re-enabled whatever the set requests returned.
                DoctheLowerToolbar.bt180.Enabled = true;
            }
        }

        private void DocZoomControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FindControlSeting();
            // Steps the zoom by one. Index 0 lowers it with a floor of 1; index 1 raises it with a
            // ceiling of 600.
            switch (DoctheLowerToolbar.ZoomControl.SelectedIndex)
            {
                case 0:
                    // Tezoom's value handler and the OnZoomChanged handlers of pnDoc1 to pnDoc4
                    // are detached while zooms are set here. This keeps DocTezoom_ValueChaned and
                    // pnDoc1_OnZoomChanged from running for these changes; all are reattached at
                    // the end of the case.
                    DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
                    pnDoc4.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc3.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc2.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc1.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    // Example: 1 stays 1, and 5 becomes 4.
                    if (DoctheLowerToolbar.Tezoom.Value <= 1)
                    {
                        DoctheLowerToolbar.Tezoom.Value = 1;
                    }
                    else
                    {
                        DoctheLowerToolbar.Tezoom.Value -= 1;
                    }
                    foreach (int i in wnds.OperationWindowIndex)
                    {
                        // Unlocked windows all take the toolbar value. Locked windows each step
                        // and clamp their own frame.DocZoomValue, so windows at different zooms
                        // keep their differences.
                        if (wnds.Locked_Style == KoWindow.LockedStyle.None)
                        {
                            wnds.KoWindows[i].KoCanvasZoom(DoctheLowerToolbar.Tezoom.Value, 100);
                            wnds.KoWindows[i].KoCenterCanvas(0);
                        }
                        else
                        {
                            frame.DocZoomValue[i]--;
                            frame.DocZoomValue[i] = (frame.DocZoomValue[i] <= 1) ? 1 : frame.DocZoomValue[i];
                            wnds.KoWindows[i].KoCanvasZoom(frame.DocZoomValue[i], 100);
                            wnds.KoWindows[i].KoCenterCanvas(0);
                        }
                    }
                    // Every KoWindow, not only the operated ones, is put into function mode 6.
                    foreach (AxKoDraw draw in wnds.KoWindows)
                    {
                        draw.KoSetFunctionMode(6);
                    }

                    DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
                    pnDoc4.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc3.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc2.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc1.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    break;
                case 1:
                    DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
                    pnDoc4.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc3.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc2.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc1.OnZoomChanged -= new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    // Example: 600 stays 600, and 100 becomes 101.
                    if (DoctheLowerToolbar.Tezoom.Value >= 600)
                    {
                        DoctheLowerToolbar.Tezoom.Value = 600;
                    }
                    else
                    {
                        DoctheLowerToolbar.Tezoom.Value += 1;
                    }
                    foreach (int i in wnds.OperationWindowIndex)
                    {
                        if (wnds.Locked_Style == KoWindow.LockedStyle.None)
                        {
                            wnds.KoWindows[i].KoCanvasZoom(DoctheLowerToolbar.Tezoom.Value, 100);
                            wnds.KoWindows[i].KoCenterCanvas(0);
                        }
                        else
                        {
                            frame.DocZoomValue[i]++;
                            frame.DocZoomValue[i] = (frame.DocZoomValue[i] >= 600) ? 600 : frame.DocZoomValue[i];
                            wnds.KoWindows[i].KoCanvasZoom(frame.DocZoomValue[i], 100);
                            wnds.KoWindows[i].KoCenterCanvas(0);
                        }
                    }
                    foreach (AxKoDraw draw in wnds.KoWindows)
                    {
                        draw.KoSetFunctionMode(6);
                    }
                    DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
                    pnDoc4.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc3.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc2.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    pnDoc1.OnZoomChanged += new _DKoDrawEvents_OnZoomChangedEventHandler(pnDoc1_OnZoomChanged);
                    break;
            }
        }
        private void DocTezoom_MouseUp(object sender, MouseEventArgs e)
        {
            // Applies the zoom when the mouse is released on the slider. The sender is cast with
            // as, so a sender of another type reaches DocTezoom_ValueChaned as null.
            TrackEditBarEx obj = sender as TrackEditBarEx;
            DocTezoom_ValueChaned(obj, null);
        }

        /// <summary>
        /// FitMirror index 0 toggles mirroring and index 1 toggles flipping. In single-screen video
        /// mode with FitMirror visible this is done on the camera over HTTP. Otherwise the operated
        /// canvases are flipped with KoFlip(0) or KoFlip(1).
        /// </summary>
        private void DocFitMirrow_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true && DoctheLowerToolbar.FitMirror.Visible == true)
            {
                if (Pttp_IP_select == "") return;
                DoctheLowerToolbar.FitMirror.Enabled = false;
                string url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                filpValue = "";
                mirrorValue = "";
                // A failed read does not stop this handler as it does bt180. Both values then stay
                // empty, neither reads as open, and the chosen setting is sent as open.
                Boolean flag = GetFilpMirror(url, 2000, ref filpValue, ref mirrorValue);
                if (!flag)
                {
                    url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");
                    filpValue = "";
                    mirrorValue = "";
                    flag = GetFilpMirror(url, 2000, ref filpValue, ref mirrorValue);
                }
                Boolean bt = false;
                switch (DoctheLowerToolbar.FitMirror.SelectedIndex)
                {

                    case 0:
                        // Mirror is compared exactly with open, so any other text, including
                        // empty, leads to opening it.
                        if (mirrorValue == "open")
                        {
                            url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&MirrorControl=close";
                            bt = SetFilpMirror(url, 2000, "", "");
                            if (!bt)
                            {
                                url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&MirrorControl=close";
                                bt = SetFilpMirror(url, 2000, "", "");
                            }
                        }
                        else
                        {
                            url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&MirrorControl=open";
                            bt = SetFilpMirror(url, 2000, "", "");
                            if (!bt)
                            {
                                url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&MirrorControl=open";
                                bt = SetFilpMirror(url, 2000, "", "");
                            }
                        }
                        break;
                    case 1:
                        // Flip is compared the same exact way, so empty or other text leads to
                        // opening it.
                        if (filpValue == "open")
                        {
                            url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&FliprControl=close";
                            bt = SetFilpMirror(url, 2000, "", "");
                            if (!bt)
                            {
                                url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&FliprControl=close";
                                bt = SetFilpMirror(url, 2000, "", "");
                            }
                        }
                        else
                        {
                            url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&FliprControl=open";
                            bt = SetFilpMirror(url, 2000, "", "");
                            if (!bt)
                            {
                                url = "http://" + Pttp_IP_select.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword") + "&FliprControl=open";
                                bt = SetFilpMirror(url, 2000, "", "");
                            }
                        }
                        break;
                }
                // Re-enabled whatever the set requests returned.
                DoctheLowerToolbar.FitMirror.Enabled = true;
            }
            else
            {
                // Document path: every window is set to function mode 6 before the operated ones
                // are flipped.
                FindControlSeting();
                foreach (AxKoDraw draw in wnds.KoWindows)
                {
                    draw.KoSetFunctionMode(6);
                }
                switch (DoctheLowerToolbar.FitMirror.SelectedIndex)
                {
                    case 0:
                        foreach (int i in wnds.OperationWindowIndex)
                        {
                            wnds.KoWindows[i].KoFlip(0);
                        }
                        break;
                    case 1:
                        foreach (int i in wnds.OperationWindowIndex)
                        {
                            wnds.KoWindows[i].KoFlip(1);
                        }
                        break;
                }
            }
        }

        private void FullScreen_Zoom_SetValue(int SetZoomValue)
        {
            // Resizes the full-screen video panel to a percentage of FullScreen_Video_Width by
            // FullScreen_Video_Height and centres it in FullScreenMainPanel. Nothing happens if
            // fullscreenform is null or disposed.
            if (fullscreenform == null) return;
            if (fullscreenform.IsDisposed == true) return;
            float FullScreen_Width = 0;
            float FullScreen_Height = 0;
            // The percentage is clamped to 20 through 200, so 250 acts as 200 and 10 acts as 20.
            if (SetZoomValue > 200) SetZoomValue = 200;
            else if (SetZoomValue < 20) SetZoomValue = 20;
            float fact = (float)SetZoomValue / 100.0f;
            int iScreenFitWidth = 0;
            int iScreenFitHeight = 0;
            iScreenFitWidth = FullScreen_Video_Width;
            iScreenFitHeight = FullScreen_Video_Height;


            // Example: 150 gives a factor of 1.5, so a 1280 by 720 video becomes a 1920 by 1080
            // panel. Each side is truncated to whole pixels.
            FullScreen_Width = (int)((float)fact * (float)iScreenFitWidth);
            FullScreen_Height = (int)(fact * (float)iScreenFitHeight);

            fullscreenform.FullScreenPanel.Width = (int)(FullScreen_Width);
            fullscreenform.FullScreenPanel.Height = (int)(FullScreen_Height);
            // Each offset is half the difference from FullScreenMainPanel. When the panel is
            // larger than the main panel the offset is negative, and the panel overhangs evenly on
            // both sides.
            fullscreenform.FullScreenPanel.Location = new Point((int)(fullscreenform.FullScreenMainPanel.Width - FullScreen_Width) / 2, (int)(fullscreenform.FullScreenMainPanel.Height - FullScreen_Height) / 2);
            fullscreenform.FullScreenPanel.Size = new Size((int)FullScreen_Width, (int)FullScreen_Height);
            // A selected camera takes the resized panel's client area as its preview region, and
            // FitSizeFill as its mode.
            if (selectedCam != null)
            {
                selectedCam.PreRegion = fullscreenform.FullScreenPanel.ClientRectangle;
                selectedCam.WndMode = ZoomMode.FitSizeFill;
            }

        }
    }

   
}
