/*
 * Drives the document and live-video view of the main window: the zoom slider, mouse-wheel zooming
 * of a picture box, size and visibility changes of each video player and its paired KoDraw canvas,
 * window selection clicks, and the clip (crop) workflow. The wnds lists VideoSourPlayerlist,
 * KoWindows, listLabel and lbDisplayUserNameList are indexed in step, while the per-document
 * arrays in frame are indexed by the number held in a window's listLabel text. Clicking a document
 * canvas copies that window's stored rotation and zoom back into the toolbar, and the zoom handler
 * later writes changes back into frame.DocZoomValue. Clipping saves the canvas, opens a Clip form
 * over its on-screen area, and then finishes through that form's OK or Save events, which crop
 * with KoCrop or KoCrop2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using AForge.Controls;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Veltetec
{
    partial class MainForm
    {
        #region doc

        /// <summary>
        /// Applies the lower toolbar zoom value. In fine UI mode the value is first mirrored onto
        /// trackZoom. After that, either the live video player is resized, when it is visible on a
        /// single screen, or the KoDraw canvas is zoomed.
        /// </summary>
        private void DocTezoom_ValueChaned_void()
        {
            if (UI_mode == CE_UIMode.UI_Fine)
            {
                // The handler is detached so that setting Min, Max and Value on trackZoom does not
                // raise trackZoom_TrackValueChaned and feed back into this method; it is
                // reattached once the copy is done.
                trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
                trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
            }

            // Out-of-range values stop here. This check comes after the mirroring step, so
            // trackZoom is still updated even when the value is rejected.
            if (DoctheLowerToolbar.Tezoom.Value > DoctheLowerToolbar.Tezoom.Max || DoctheLowerToolbar.Tezoom.Value < DoctheLowerToolbar.Tezoom.Min)
            {
                return;
            }
            Delay(200);

            // Video branch: used only when the selected player is shown and there is one screen.
            // The canvas over the player is hidden so the resized video is what the user sees.
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && wnds.ScreenNumber == 1)
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].Visible = false;

                bool isShow = false;
                // P1..P4 and QP1..QP8 are hidden during the resize and shown again afterwards at
                // the new scale; isShow records whether they were visible. Only P1 is tested for
                // null, so the other eleven are used whenever P1 is visible.
                if (P1 != null && P1.Visible)
                {
                    isShow = true;
                    P1.Visible = P2.Visible = P3.Visible = P4.Visible = QP1.Visible = QP2.Visible = QP3.Visible = QP4.Visible = QP5.Visible = QP6.Visible = QP7.Visible = QP8.Visible = false;
                }

                // SizeChanged is detached from every player so the Width, Height, Location and
                // Size assignments below do not run wnds_VideoSourPlayerlist_SizeChanged partway
                // through the resize; the handlers are added back afterwards.
                for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
                {
                    wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                }
                for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
                {
                    wnds.VideoSourPlayerlist[i].SizeChanged -= wnds_VideoSourPlayerlist_SizeChanged;
                }

                float vswidth = 0;
                float vsheight = 0;
                // Tezoom holds a percentage, so a value of 150 gives a zoom of 1.5.
                float zoom = DoctheLowerToolbar.Tezoom.Value / 100F;
                int width = 0;
                int height = 0;
                // A rotation of 90 or 270 swaps width and height so the player follows the rotated
                // frame. For example, with ddMainWidth 1920, ddMainHeight 1080, rotation 90 and
                // zoom 0.5, the player becomes 540 wide and 960 high.
                if (IPCam_rotate_degrees_ == 90 || IPCam_rotate_degrees_ == 270)
                {
                    width = ddMainHeight;
                    height = ddMainWidth;
                }
                else
                {
                    width = ddMainWidth;
                    height = ddMainHeight;
                }
                vswidth = (int)(zoom * width);
                vsheight = (int)(zoom * height);
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width = (int)vswidth;
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height = (int)vsheight;
                // Centres the player in Panel2. With a panel 1000 wide and a player 540 wide, X is
                // (1000 - 540) / 2 = 230. X goes negative when the player is larger than the
                // panel.
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Location = new Point((int)(tabVideoPage.Panel2.ClientRectangle.Width - vswidth) / 2, (int)(tabVideoPage.Panel2.ClientRectangle.Height - vsheight) / 2);
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Size = new Size((int)vswidth, (int)vsheight);
                for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
                {
                    wnds.VideoSourPlayerlist[i].SizeChanged += wnds_VideoSourPlayerlist_SizeChanged;
                }
                if (selectedCam != null)
                {
                    // The selected camera receives the player's new client rectangle as its region
                    // and is set to the FitSizeFill mode.
                    selectedCam.PreRegion = wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].ClientRectangle;
                    selectedCam.WndMode = ZoomMode.FitSizeFill;
                }

                if (isShow)
                {
                    isShow = false;
                    // DrawWbRec is scaled by GetVideoZoomP, and adding 0.5 before the int cast
                    // rounds non-negative values to the nearest pixel. For example, X 100 with a
                    // factor of 1.5 gives 150.
                    float a = GetVideoZoomP();
                    int p1x = (int)(DrawWbRec.X * a + 0.5);
                    int p1y = (int)(DrawWbRec.Y * a + 0.5);
                    int p1width = (int)(DrawWbRec.Width * a + 0.5);
                    int p1height = (int)(DrawWbRec.Height * a + 0.5);
                    SetP1_P4(p1x, p1y, p1width, p1height, 1, Color.Red, "");

                    P1.Visible = P2.Visible = P3.Visible = P4.Visible = QP1.Visible = QP2.Visible = QP3.Visible = QP4.Visible = QP5.Visible = QP6.Visible = QP7.Visible = QP8.Visible = true;
                }

                spEx3.Refresh();
            }
            else
            {
                //變焦
                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasTransitionZoom(DoctheLowerToolbar.Tezoom.Value, -1);

                // listLabel text holds the window's number, which indexes frame's arrays;
                // int.Parse throws if that text is not numeric. Storing the value lets
                // pnDoc1_OnLButtonDown restore it when the window is clicked again.
                int i = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                frame.DocZoomValue[i] = DoctheLowerToolbar.Tezoom.Value;

                foreach (AxKoDrawLib.AxKoDraw axKoDraw in wnds.KoWindows)
                {
                    // Mode 6 is set on every canvas, not only on the selected one.
                    axKoDraw.KoSetFunctionMode(6);
                }

                FindControlSeting();
            }
        }

        /// <summary>
        /// Event wrapper. The work lives in the _void method so that it can also be called without
        /// event arguments.
        /// </summary>
        private void DocTezoom_ValueChaned(object sender, EventArgs e)
        {
            DocTezoom_ValueChaned_void();
        }

        #endregion

        #region IPCamMouseWhell
        private void wnds_VideoSourPlayerlistMain1_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Grows the picture box by VERTRES in both dimensions on a wheel-up and shrinks it by the
        /// same amount on a wheel-down; a Delta of zero leaves the size alone. SuspendLayout and
        /// ResumeLayout group the size and location changes into one layout pass.
        /// </summary>
        private void IPCamOnMouseWheel(MouseEventArgs e, Panel pn, PictureBox pb)
        {
            this.SuspendLayout();
            if (e.Delta > 0)
            {
                pb.Width = pb.Width + VERTRES;
                pb.Height = pb.Height + VERTRES;
            }
            else if (e.Delta < 0)
            {
                pb.Width = pb.Width - VERTRES;
                pb.Height = pb.Height - VERTRES;
            }
            // Recentres the box in the panel. A panel 800 wide with a box 600 wide gives a left of
            // 100.
            int a = (pn.Width - pb.Width) / 2;
            int b = (pn.Height - pb.Height) / 2;
            pb.Location = new Point(a, b);
            this.ResumeLayout();
        }
        #endregion

        #region Event Reserved
        /// <summary>
        /// In Doc mode, entering the picture box gives it focus, since a WinForms control receives
        /// MouseWheel only while it has focus.
        /// </summary>
        private void wndsVideoSourPlayerlistMain_MouseEnter(object sender, EventArgs e)
        {
            if (frame.AppMode == AppMode.Doc)
            {
                PictureBox pb = sender as PictureBox;
                pb.Focus();
            }
        }

        /// <summary>
        /// Refits a player's canvas after a resize. Nothing happens while an image is open. With
        /// WindowStage None, only the canvas is re-zoomed; otherwise the video zoom is recomputed
        /// and the stream player is told the new window size before the canvas is re-zoomed.
        /// </summary>
        public void wnds_VideoSourPlayerlist_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsOpenImage) return;
                VideoSourcePlayer selectedPlayer = sender as VideoSourcePlayer;
                int myWindowIndex = -1;
                for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
                {
                    // The index is found by matching window handles and stored 1-based, so -1
                    // means not found; the code below subtracts 1 before indexing. If several
                    // handles matched, the last one would win.
                    if (wnds.VideoSourPlayerlist[i].Handle == selectedPlayer.Handle) myWindowIndex = i + 1;
                }
                if (myWindowIndex == -1) return;

                if (WindowStage == WindowStage.None)
                {
                    if (selectedPlayer.Visible)
                    {
                        // Visible players get KoCanvasZoom(-1), then KoCenterCanvas, then
                        // KoCanvasZoom(0), in that order; hidden players get only the first call.
                        wnds.KoWindows[myWindowIndex - 1].KoCanvasZoom(-1F, MAX_PULL_ADDR_NUM);
                        wnds.KoWindows[myWindowIndex - 1].KoCenterCanvas(0);
                        wnds.KoWindows[myWindowIndex - 1].KoCanvasZoom(0F, MAX_PULL_ADDR_NUM);
                    }
                    else
                    {
                        wnds.KoWindows[myWindowIndex - 1].KoCanvasZoom(-1F, MAX_PULL_ADDR_NUM);
                    }
                    return;
                }

                Point d = new Point(0, 0);
                Size s = new Size(0, 0);
                // SetWindowMode also fills d and s by ref, but only its return value is kept, as
                // ZoomValue.
                videoInfo[myWindowIndex - 1].ZoomValue = SetWindowMode(videoInfo[myWindowIndex - 1].ZoomMode, videoInfo[myWindowIndex - 1].avInfo.nVideoWidth, videoInfo[myWindowIndex - 1].avInfo.nVideoHeight, myWindowIndex, ref d, ref s);

                // PlayerRelays may be shorter than the window list, so the index is bounds-checked
                // before use, and null relays are skipped.
                if (myWindowIndex - 1 < PlayerRelays.Length)
                {
                    if (PlayerRelays[myWindowIndex - 1] != null)
                    {
                        SmartRelayDemo.nt_stream_relay_wrapper psssr = PlayerRelays[myWindowIndex - 1];
                        // Passes the player's new width and height to the stream player SDK
                        // through the relay's pull handle.
                        NT.NTSmartPlayerSDK.NT_SP_OnWindowSize(psssr.GetPull_handle(), wnds.VideoSourPlayerlist[myWindowIndex - 1].Width, wnds.VideoSourPlayerlist[myWindowIndex - 1].Height);
                    }
                }
                else
                {

                }
                if (selectedPlayer.Visible)
                {
                    wnds.KoWindows[myWindowIndex - 1].KoCanvasZoom(-1F, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[myWindowIndex - 1].KoCenterCanvas(0);
                    wnds.KoWindows[myWindowIndex - 1].KoCanvasZoom(0F, MAX_PULL_ADDR_NUM);
                }
            }
            catch (Exception err)
            {
                // Errors are logged and swallowed, so a failed refit leaves the previous layout on
                // screen.
                writeLog("Error220777-");
                writeLog(err.ToString());
            }
        }

        /// <summary>
        /// Sets button states only in Cammera status, based on whether the selected player is
        /// visible. While the grabber thread is open and the player is shown, the buttons are left
        /// as they are.
        /// </summary>
        private void wnd_setEnabledPlaying(bool ss_Enabled)
        {
            if (mTeacherStatus == TeacherStatus.Cammera)
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                {
                    if (Is_Open_grabberThread)
                    {

                    }
                    else
                    {
                        btRecord.Enabled = btSnapshot.Enabled = btContinueSnap.Enabled = true;
                        btqeiqi.Enabled = false;
                    }
                }
                else
                {
                    btRecord.Enabled = btSnapshot.Enabled = btContinueSnap.Enabled = false;
                    // btqeiqi is enabled only when a single screen is in use.
                    if (wnds.ScreenNumber == 1) btqeiqi.Enabled = true; else btqeiqi.Enabled = false;
                    btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = btAutoFocus.Enabled = btLighting.Enabled = btCorross.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Ignored while recording. Otherwise it finds the player by handle, as the SizeChanged
        /// handler does, and switches the toolbar and buttons between the live-video view and the
        /// document view.
        /// </summary>
        public void wnds_VideoSourPlayerlist_VisibleChanged(object sender, EventArgs e)
        {
            if (is_recordVideoing_) return;
            VideoSourcePlayer selectedPlayer = sender as VideoSourcePlayer;
            int myWindowIndex = -1;
            for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
            {
                if (wnds.VideoSourPlayerlist[i].Handle == selectedPlayer.Handle) myWindowIndex = i + 1;
            }
            if (myWindowIndex == -1) return;
            {
                wnd_setEnabledPlaying(selectedPlayer.Visible);

                if (selectedPlayer.Visible)
                {
                    // Showing video clears any demarcation drawn on the image.
                    RemoveDemarcateFromImage();
                }
                // Called directly with null sender and args to refresh the drop-down contents.
                Docmeasure_cbSelsetDiaoDin_DropDown(null, null);


                if (selectedPlayer.Visible)
                {
                    //Group selected show
                    wnds.KoWindows[myWindowIndex - 1].KoCanvasZoom(0F, MAX_PULL_ADDR_NUM);
                    // The user-name label is placed 2 pixels right of and 1 pixel below the
                    // canvas's top-left corner, then hidden.
                    wnds.lbDisplayUserNameList[myWindowIndex - 1].Location = new Point(wnds.KoWindows[myWindowIndex - 1].Location.X + 2, wnds.KoWindows[myWindowIndex - 1].Location.Y + 1);
                    wnds.lbDisplayUserNameList[myWindowIndex - 1].Visible = false;//student 
                    // On a single screen the canvas is hidden so the live video shows through;
                    // with several screens the canvas stays visible.
                    if (wnds.ScreenNumber == 1)
                    {
                        wnds.KoWindows[myWindowIndex - 1].Visible = false;
                        wnds.listLabel[myWindowIndex - 1].Visible = true;
                        if (!(mTeacherStatus == TeacherStatus.Moniting))
                        {
                            if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.HH5200 && selectedCam == null)
                            {
                                btCameraList.Enabled = btVideoSetting.Enabled = true;
                            }
                            else
                            {
                                btCameraList.Enabled = btVideoSetting.Enabled = true;
                            }
                            // plPage16 and videoParam are enabled only when neither AutoFocusForm
                            // nor SetMotorPosForm is open, where null or hidden both count as not
                            // open.
                            plPage16.Enabled = videoParam.Enabled = (AutoFocusForm == null || !AutoFocusForm.Visible) && (SetMotorPosForm == null || !SetMotorPosForm.Visible);
                        }
                    }
                    else
                    {
                        wnds.KoWindows[myWindowIndex - 1].Visible = true;
                    }
                    // Zoom and flip are document tools, so they are hidden while video is showing
                    // and shown again in the branch below.
                    DoctheLowerToolbar.Tezoom.Visible = false;
                    DoctheLowerToolbar.Flip.Visible = false;
                }
                else
                {
                    //document selected show
                    wnds.lbDisplayUserNameList[myWindowIndex - 1].Visible = false;
                    // Document view: the canvas is re-zoomed and shown, and on a single screen the
                    // camera controls are disabled.
                    wnds.KoWindows[myWindowIndex - 1].KoCanvasZoom(-1F, MAX_PULL_ADDR_NUM);
                    wnds.KoWindows[myWindowIndex - 1].Visible = true;
                    DoctheLowerToolbar.Tezoom.Visible = true;
                    DoctheLowerToolbar.Flip.Visible = true;
                    if (wnds.ScreenNumber == 1)
                    {
                        btCameraList.Enabled = btVideoSetting.Enabled = false;
                        plPage16.Enabled = videoParam.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the selected window's 1-based number in the select-screen list: it is removed
        /// when already present and added otherwise. Items are compared as strings. The count label
        /// is refreshed only when an item is added.
        /// </summary>
        private void ToScreenSelect()
        {
            if (selectScreenToForm == null) { return; }
            if (selectScreenToForm.IsDisposed) { return; }
            if (selectScreenToForm != null)
            {
                if (!selectScreenToForm.IsDisposed)
                {
                    int nowIndex = wnds.SelectedWindowIndex + 1;
                    bool isAppended = false;
                    for (int i = 0; i < selectScreenToForm.SelectScreenToList.Items.Count; i++)
                    {
                        if (selectScreenToForm.SelectScreenToList.Items[i].ToString() == nowIndex.ToString())
                            isAppended = true;
                    }
                    if (isAppended)
                    {
                        // Items.Remove drops the first item equal to this string.
                        selectScreenToForm.SelectScreenToList.Items.Remove(nowIndex.ToString());
                    }
                    else
                    {
                        selectScreenToForm.SelectScreenToList.Items.Add(nowIndex.ToString());
                        selectScreenToForm.lbSelectScreenCount.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_lbSelectScreenCount") + ":" + selectScreenToForm.SelectScreenToList.Items.Count.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// A click on an enabled player shows the zoom slider only when there is a single screen;
        /// flip stays hidden in both cases.
        /// </summary>
        private void wnds_VideoSourPlayerlist_Click(object sender, EventArgs e)
        {
            try
            {
                VideoSourcePlayer selectedPlayer = sender as VideoSourcePlayer;
                if (!selectedPlayer.Enabled) return;
                if (wnds.ScreenNumber == 1)
                {
                    DoctheLowerToolbar.Tezoom.Visible = true;
                    DoctheLowerToolbar.Flip.Visible = false;
                }
                else
                {
                    DoctheLowerToolbar.Tezoom.Visible = false;
                    DoctheLowerToolbar.Flip.Visible = false;
                }
            }
            catch (Exception err)
            {
                writeLog("Error2099-2");
                writeLog(err.ToString());
            }
        }


        //計算兩個datatime之間時間差的函數
        private int DateDiff(DateTime DateTime1, DateTime DateTime2)
        {
            int dateDiff = 0;
            TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
            // Duration makes the span non-negative, so the order of the two arguments does not
            // matter.
            TimeSpan ts = ts1.Subtract(ts2).Duration();
            // TimeSpan.TotalSeconds is the whole gap, so a gap of 90 seconds yields 90; the
            // fraction of a second is dropped.
            dateDiff = (int)ts.TotalSeconds;
            return dateDiff;
        }

        private void wnds_VideoSourPlayerlistMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void MultipleScreen_OnLButtonDblClk(object sender, _DKoDrawEvents_OnLButtonDownEvent e)
        {
        }

        private void pnDoc1_OnLButtonDblClk(object sender, _DKoDrawEvents_OnLButtonDblClkEvent e)
        {
            // A double click on the opened picture brings up its image size dialog (MainForm.IdCardAboutResizeDialogs.cs).
            if (string.IsNullOrEmpty(frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)])) return;
            // A new ImageSizeSetForm is stored in iss before ImageSizesetting runs, and it is then
            // shown modally, owned by this form.
            iss = new ImageSizeSetForm();
            ImageSizesetting();
            iss.ShowDialog(this);
        }

        /// <summary>
        /// Selects a document window and syncs the toolbar to it. The rotate and zoom handlers are
        /// detached first so that assigning their stored Values does not run DocTezoom_ValueChaned
        /// or the rotate handler; both are reattached further down.
        /// </summary>
        private void pnDoc1_OnLButtonDown(object sender, _DKoDrawEvents_OnLButtonDownEvent e)
        {
            {
                DoctheLowerToolbar.TeRotate.TrackValueChaned -= DocTeRotate_ValueChaned;
                DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;



                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                {
                    DoctheLowerToolbar.Tezoom.Visible = false;
                    DoctheLowerToolbar.Flip.Visible = false;
                }
                else
                {
                    DoctheLowerToolbar.Tezoom.Visible = true;
                    DoctheLowerToolbar.Flip.Visible = true;
                }

                // fx is the window's label number, the same key that DocTezoom_ValueChaned uses
                // when it stores the zoom.
                int fx = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                DoctheLowerToolbar.TeRotate.Value = frame.rotateDegree[fx];
                DoctheLowerToolbar.Tezoom.Value = frame.DocZoomValue[fx];
                if (UI_mode == CE_UIMode.UI_Fine)
                {
                    trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
                    trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                    trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                    trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                    trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
                }

                DoctheLowerToolbar.TeRotate.TrackValueChaned += DocTeRotate_ValueChaned;
                DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;
                // The chained assignment sets SaveSelectedWindowsIndex and then bClearResult to
                // the selected index.
                bClearResult = SaveSelectedWindowsIndex = wnds.SelectedWindowIndex;
                ToScreenSelect();
                wnd_setEnabledPlaying(false);
            }
        }

        #endregion

        /// <summary>
        /// Tests overlap by comparing centres: the rectangles meet when the distance between
        /// centres is no more than the sum of half-sizes on both axes, with touching edges counted.
        /// For example, (0,0,10,10) has centre (5,5) and (8,0,10,10) has centre (13,5); since 8
        /// &lt;= 5 + 5 and 0 &lt;= 10, the result is true.
        /// </summary>
        public bool intersectrect(Rectangle rect1, Rectangle rect2)
        {
            bool result;
            Point pointSub1 = new Point((rect1.Location.X + rect1.Location.X + rect1.Width) / 2, (rect1.Location.Y + rect1.Location.Y + rect1.Height) / 2);
            Point pointSub2 = new Point((rect2.Location.X + rect2.Location.X + rect2.Width) / 2, (rect2.Location.Y + rect2.Location.Y + rect2.Height) / 2);
            if ((Math.Abs(pointSub2.X - pointSub1.X) <= rect1.Width / 2 + rect2.Width / 2) && (Math.Abs(pointSub2.Y - pointSub1.Y) <= rect1.Height / 2 + rect2.Height / 2))
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Builds the overlap from the larger left/top and the smaller right/bottom, or returns
        /// Rectangle.Empty when intersectrect finds none. For the example above, ss is (8,0) and q
        /// is (10,10), giving (8,0,2,10).
        /// </summary>
        public Rectangle intersectrectFx(Rectangle rect1, Rectangle rect2)
        {
            if (intersectrect(rect1, rect2))
            {
                Point pointSub1 = new Point((rect1.Location.X + rect1.Location.X + rect1.Width) / 2, (rect1.Location.Y + rect1.Location.Y + rect1.Height) / 2);
                Point pointSub2 = new Point((rect2.Location.X + rect2.Location.X + rect2.Width) / 2, (rect2.Location.Y + rect2.Location.Y + rect2.Height) / 2);
                Point ss, q;
                ss = new Point();
                q = new Point();
                ss.X = Math.Max(rect1.Location.X, rect2.Location.X);
                ss.Y = Math.Max(rect1.Location.Y, rect2.Location.Y);
                q.X = Math.Min(rect1.Location.X + rect1.Width, rect2.Location.X + rect2.Width);
                q.Y = Math.Min(rect1.Location.Y + rect1.Height, rect2.Location.Y + rect2.Height);

                Rectangle intersectrect;
                intersectrect = new Rectangle(ss, new Size(q.X - ss.X, q.Y - ss.Y));
                return intersectrect;
            }
            else
            {
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Starts clipping. A PDF is rejected with message 32, and an empty path or a visible video
        /// player with message 30; the extension is tested first. Otherwise a Clip form is opened
        /// over the visible part of the canvas.
        /// </summary>
        private void BtClip_Click_void()
        {
            int i = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
            if (Path.GetExtension(frame.CurFilePath[i]) == ".pdf")
            {
                MsgFromIni2(32);
            }
            else if (string.IsNullOrEmpty(frame.CurFilePath[i]))
            {
                MsgFromIni2(30);
            }
            else if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                MsgFromIni2(30);
            }
            else
            {
                // The canvas is saved to its current file before the Clip form opens it, and the
                // file list is told the file has changed.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[i], 0);
                olv.WhenFileBeChangedInFolder(frame.CurFilePath[i]);
                CRect rect = new CRect();
                IntPtr hwnd;
                // An unmanaged buffer receives the CRect from KoGetParam and is read back with
                // PtrToStructure; that overload fills rect in place, so CRect must be a class.
                hwnd = Marshal.AllocHGlobal(Marshal.SizeOf(rect));
                Marshal.StructureToPtr(rect, hwnd, false);
                wnds.KoWindows[wnds.SelectedWindowIndex].KoGetParam(CSIDL_COMMON_DOCUMENTS, (int)hwnd);
                Marshal.PtrToStructure(hwnd, rect);
                Point pt = wnds.KoWindows[wnds.SelectedWindowIndex].PointToScreen(new Point(0, 0));
                // Converts the returned rectangle to screen coordinates by offsetting it by the
                // canvas's screen origin.
                Rectangle rect2 = new Rectangle(pt.X + rect.left, pt.Y + rect.top, rect.right - rect.left, rect.bottom - rect.top);
                POINTAPI ppt;
                ppt = new POINTAPI();
                // ClientToScreen on a zero point gives the parent's client origin in screen
                // coordinates, and Panel2's size is placed at that origin.
                int ctl = ClientToScreen(pnDoc1.Parent.Handle, ref ppt);
                Rectangle rect1 = new Rectangle(0, 0, 0, 0);
                rect1.X = ppt.x;
                rect1.Y = ppt.y;
                rect1.Width = tabVideoPage.Panel2.Width;
                rect1.Height = tabVideoPage.Panel2.Height;
                // The canvas area is clipped to the visible panel; when the two do not overlap,
                // the result is Empty.
                rect2 = intersectrectFx(rect1, rect2);
                string c = frame.CurFilePath[i];
                float sazoom = 1F;
                // Show is non-modal, so this method returns at once and the result arrives through
                // the three events wired below.
                capForm = new Clip(frame.CurFilePath[i], rect2, sazoom);
                capForm.DrawSelectedRectOk += new EventHandler(capForm_DrawSelectedRectOk);//绘图事件
                capForm.OKClick += new EventHandler(capForm_OKClick);//完成点击
                capForm.SaveClick += new EventHandler(capForm_DocSaveClick);//保存点击
                capForm.DefaultDir = frame.PictureSavePath;
                capForm.tbtnClose.ToolTipText = oLang.oReadLangFromIni(this.Name, "ToolTipText_tbtnClose");
                capForm.tbtnSave.ToolTipText = oLang.oReadLangFromIni(this.Name, "ToolTipText_tbtnSave");
                capForm.tbtnOK.ToolTipText = oLang.oReadLangFromIni(this.Name, "ToolTipText_tbtnOK");
                capForm.TopMost = true;
                capForm.Show();
            }
        }

        /// <summary>
        /// Crops the canvas to the Clip selection and saves it as a new file named by a timestamp
        /// to the second, with the camera's SnapFileType extension or .jpg. Two clips in the same
        /// second get the same name.
        /// </summary>
        private void capForm_OKClick(object sender, EventArgs e)
        {
            string timeStamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            string fileName = null;
            string filePath = null;
            if (frame.SelectedCam != null)
            {
                fileName = timeStamp + frame.SelectedCam.SnapFileType;
                filePath = Path.Combine(frame.PictureSavePath, fileName);
            }
            else
            {
                fileName = timeStamp + ".jpg";
                filePath = Path.Combine(frame.PictureSavePath, fileName);
            }
            AxKoDrawLib.AxKoDraw koWindow = wnds.KoWindows[wnds.SelectedWindowIndex];
            // Width and height may be negative when the selection was dragged up or left, so
            // Math.Abs is used and X and Y are moved to the top-left corner in that case.
            koWindow.KoCrop(Math.Min(capForm.RectSelected.X, capForm.RectSelected.X + capForm.RectSelected.Width), Math.Min(capForm.RectSelected.Y, capForm.RectSelected.Y + capForm.RectSelected.Height), Math.Abs(capForm.RectSelected.Width), Math.Abs(capForm.RectSelected.Height));
            // After the save, the canvas is refitted, the file is added to the list view, and the
            // window's path is switched to the new file.
            koWindow.KoSaveFile(filePath, 0);
            koWindow.KoCanvasZoom(-1F, MAX_PULL_ADDR_NUM);
            olv.LoadDoc2ListView(filePath, IntPtr.Zero);
            // This indexes through the label index, as BtClip_Click_void does when it looks up
            // the path.
            frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)] = filePath;
            // Detaching with a new delegate works because delegates compare equal by target and
            // method, so this handler runs once per Clip form.
            capForm.OKClick -= new EventHandler(capForm_OKClick);
        }

        /// <summary>
        /// Follows the same steps as capForm_OKClick, but passes the selection's X and Y unchanged
        /// and stores the path at the window index.
        /// </summary>
        private void ClipOKClick()
        {
            string timeStamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            string fileName = null;
            string filePath = null;
            if (frame.SelectedCam != null)
            {
                fileName = timeStamp + frame.SelectedCam.SnapFileType;
                filePath = Path.Combine(frame.PictureSavePath, fileName);
            }
            else
            {
                fileName = timeStamp + ".jpg";
                filePath = Path.Combine(frame.PictureSavePath, fileName);
            }
            AxKoDrawLib.AxKoDraw koWindow = wnds.KoWindows[wnds.SelectedWindowIndex];
            koWindow.KoCrop(capForm.RectSelected.X, capForm.RectSelected.Y, Math.Abs(capForm.RectSelected.Width), Math.Abs(capForm.RectSelected.Height));
            koWindow.KoSaveFile(filePath, 0);
            koWindow.KoCanvasZoom(-1F, MAX_PULL_ADDR_NUM);
            olv.LoadDoc2ListView(filePath, IntPtr.Zero);
            frame.CurFilePath[wnds.SelectedWindowIndex] = filePath;
            capForm.OKClick -= new EventHandler(capForm_OKClick);
        }

        /// <summary>
        /// Detaches itself the first time it is raised and does nothing else.
        /// </summary>
        private void capForm_DrawSelectedRectOk(object sender, EventArgs e)
        {
            capForm.DrawSelectedRectOk -= new EventHandler(capForm_DrawSelectedRectOk);
        }

        private void capForm_DocSaveClick(object sender, EventArgs e)
        {
            capForm_DocSaveAs();
        }

        /// <summary>
        /// Saves the clipped selection under a name chosen in a dialog. The dialog starts in
        /// PDFSavePath for a PDF and in PictureSavePath otherwise, with the current file's name
        /// minus its extension as the default.
        /// </summary>
        public void capForm_DocSaveAs()
        {

            string fileName = null;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            string filter1 = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png";
            saveFileDialog1.InitialDirectory = Path.GetExtension(frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)]) == ".pdf" ? frame.PDFSavePath : frame.PictureSavePath;
            saveFileDialog1.Filter = filter1;
            saveFileDialog1.FilterIndex = Path.GetExtension(frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)]) == ".pdf" ? 4 : 1;
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)]);

            DialogResult result = saveFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                // A blank name ends the method here.
                if (saveFileDialog1.FileName.Trim() == "")
                    return;
                fileName = saveFileDialog1.FileName;
                int my = 1;
                // Appends "_1" until the name is unused, so photo.jpg becomes photo_1.jpg and then
                // photo_1_1.jpg.
                while (File.Exists(fileName.Trim()))
                {
                    string path = Path.GetDirectoryName(fileName);
                    fileName = Path.GetFileNameWithoutExtension(fileName) + "_1" + Path.GetExtension(fileName);
                    fileName = Path.Combine(path, fileName);
                }

                // The selection is normalised as in capForm_OKClick, then KoCrop2 crops it and
                // writes it to fileName.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoCrop2(Math.Min(capForm.RectSelected.X, capForm.RectSelected.X + capForm.RectSelected.Width), Math.Min(capForm.RectSelected.Y, capForm.RectSelected.Y + capForm.RectSelected.Height), Math.Abs(capForm.RectSelected.Width), Math.Abs(capForm.RectSelected.Height), fileName);
            }
            saveFileDialog1.Dispose();
            // The Clip form is closed after the dialog, whether the user chose OK or Cancel.
            capForm.Close();
            if (fileName != null)
            {
                // The saved file is added to the list view only when its folder matches
                // PictureSavePath, compared case-insensitively through ToLower.
                if (Path.GetDirectoryName(fileName).ToLower() == frame.PictureSavePath.ToLower())
                    olv.LoadDoc2ListView(fileName, IntPtr.Zero);
            }

            capForm.SaveClick -= new EventHandler(capForm_DocSaveClick);
        }

        private void MultipleScreen_OnZoomChanged(object sender, _DKoDrawEvents_OnZoomChangedEvent e)
        {
        }
    }
}
