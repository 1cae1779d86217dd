/*
 * Sizes and centres a video player control inside its layout window for a given video resolution,
 * and builds two floating forms: a result form and a full-screen video form. Each SetWindowMode
 * overload takes a 1-based screen number and removes the SizeChanged handler from every player
 * control. It then gets a rectangle from SetRectZoomMode, places and clamps the selected player
 * inside its KoWindows entry, restores the handlers and returns the zoom rate. FullScreenFormInit
 * sets up the full-screen form and starts playback in one of three ways: a student URL while
 * monitoring, a decoder context drawing into the full-screen panel, or a player handle on the
 * selected relay's RTSP stream. The decoder path also stores the full-screen resolution in shared
 * fields and, while pushing, sends it over UDP.
 */
using System;
using System.IO;
using System.Web;
using System.Data;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using AForge;
using AForge.Video;
using OpenCvSharp;
using Veltetec.Connect;
using Veltetec.oComponent;

using log4net;
using OpenCvSharp.Extensions;
using System.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using Veltetec;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Lays out the player at index ScreenNo - 1 for a videoWidth x videoHeight source and
        /// returns GetCurrentZoomRate for the computed rectangle. It returns 0 when videoHeight is
        /// 0 and 1 when anything throws. A ScreenNo of 0, for example, indexes -1, which throws
        /// ArgumentOutOfRangeException and so yields 1. cam may be null; when it is set, it
        /// receives the player's final client area.
        /// </summary>
        private int SetWindowMode(oUvc cam, IPCamZoomMode mode, int videoWidth, int videoHeight, int ScreenNo, ref Point VideoSourPlayerLocation, ref Size VideoSourPlayerSize)
        {
            try
            {
                if (videoHeight == 0 || videoHeight == 0) return 0;
                // Every player's SizeChanged handler is removed before the resizing below, so the
                // Location, Width and Height assignments do not raise
                // wnds_VideoSourPlayerlist_SizeChanged. The handlers are added back once the
                // layout is done.
                for (int index = 0; index < wnds.VideoSourPlayerlist.Count; index++)
                {
                    wnds.VideoSourPlayerlist[index].SizeChanged -= new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                }

                SizeF size = new SizeF((float)videoWidth, (float)videoHeight);
                // frameView starts as the player's current bounds; with a single screen its origin
                // is forced to (0, 0).
                Rectangle frameView = new Rectangle(wnds.VideoSourPlayerlist[ScreenNo - 1].Location, wnds.VideoSourPlayerlist[ScreenNo - 1].Size);
                if (wnds.ScreenNumber == 1)
                {
                    frameView.Location = new Point(0, 0);
                }
                // Video Location, Size 설정 추가
                Point VideoLocation = new Point(0, 0);
                // videoView is the bounds of the KoWindows entry that holds this player.
                // SetRectZoomMode gets it together with frameView and the source size, and writes
                // the zoom factor back through zoomfactor, which starts at 0.
                VideoLocation.X = wnds.KoWindows[ScreenNo - 1].Location.X;
                VideoLocation.Y = wnds.KoWindows[ScreenNo - 1].Location.Y;
                Rectangle videoView = new Rectangle(VideoLocation, wnds.KoWindows[ScreenNo - 1].Size);
                float zoomfactor = 0;
                RectangleF mainView = SetRectZoomMode(mode, videoView, frameView, size, ref zoomfactor);

                // 등장좌표의 최소값보다 낮은경우 최소값으로 등장
                wnds.VideoSourPlayerlist[ScreenNo - 1].Refresh();
                // The player takes the computed rectangle's position through GetMaxInt and its
                // size truncated to int. For example, 853.7 x 480.0 becomes 853 x 480.
                wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(GetMaxInt(mainView.Location.X), GetMaxInt(mainView.Location.Y));
                wnds.VideoSourPlayerlist[ScreenNo - 1].Width = (int)mainView.Size.Width;
                wnds.VideoSourPlayerlist[ScreenNo - 1].Height = (int)mainView.Size.Height;
                // Whatever the zoom factor, the player's top edge is moved to the Y of its
                // KoWindows entry before it is centred.
                if (zoomfactor != 1)
                {
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.VideoSourPlayerlist[ScreenNo - 1].Location.X, VideoLocation.Y);
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Height = wnds.VideoSourPlayerlist[ScreenNo - 1].Size.Height;
                }
                else
                {
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.VideoSourPlayerlist[ScreenNo - 1].Location.X, VideoLocation.Y);
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Height = wnds.VideoSourPlayerlist[ScreenNo - 1].Size.Height;
                }
                // X is half the window width minus half the player width, measured from 0 and not
                // from the window's own X. Y adds half the height difference to the current Y.
                // Example: a 1280 x 720 window at (0, 0) and a 1000 x 562 player give X = 640 -
                // 500 = 140 and Y = 0 + 360 - 281 = 79.
                wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.KoWindows[ScreenNo - 1].Width / 2 - (wnds.VideoSourPlayerlist[ScreenNo - 1].Width / 2), wnds.VideoSourPlayerlist[ScreenNo - 1].Location.Y + (wnds.KoWindows[ScreenNo - 1].Height / 2) - (wnds.VideoSourPlayerlist[ScreenNo - 1].Height / 2));
                int videoSourPlayerWidth = wnds.VideoSourPlayerlist[ScreenNo - 1].Width;
                // A player as wide as its window, or wider, is narrowed to the window width minus
                // VERTRES. Its X was already computed from the wider width.
                if (videoSourPlayerWidth >= wnds.KoWindows[ScreenNo - 1].Width)
                {
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Width = wnds.KoWindows[ScreenNo - 1].Width - VERTRES;
                }
                // Because the centring X ignores the window's own X, a window further right leaves
                // the player to the left of it. The player is then shifted by the window's X plus
                // a 2-pixel margin. Example: a window at X = 640 that is 640 wide, with a 600-wide
                // player, gives a centring X of 20. That is below 642, so X becomes 640 + 2 + 20 =
                // 662.
                if (wnds.VideoSourPlayerlist[ScreenNo - 1].Location.X < wnds.KoWindows[ScreenNo - 1].Location.X + 2)
                {
                    int xPostion = ((wnds.KoWindows[ScreenNo - 1].Width / 2) - (wnds.VideoSourPlayerlist[ScreenNo - 1].Width / 2));
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.KoWindows[ScreenNo - 1].Location.X + 2 + xPostion, wnds.VideoSourPlayerlist[ScreenNo - 1].Location.Y);
                }

                if (zoomfactor != 1)
                {
                    if (wnds.VideoSourPlayerlist[ScreenNo - 1].Height >= wnds.VideoSourPlayerlist[ScreenNo - 1].Height)
                        wnds.VideoSourPlayerlist[ScreenNo - 1].Height = wnds.VideoSourPlayerlist[ScreenNo - 1].Height;
                }

                for (int index = 0; index < wnds.VideoSourPlayerlist.Count; index++)
                {
                    wnds.VideoSourPlayerlist[index].SizeChanged += new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                }

                // PreRegion is read after all the resizing, so the camera gets the player's final
                // client area. Nothing is set when cam is null.
                if (cam != null)
                {
                    cam.PreRegion = wnds.VideoSourPlayerlist[ScreenNo - 1].ClientRectangle;
                    cam.WndMode = ZoomMode.FitSizeFill; // PoS 현상 개선
                }
                // The zoom rate comes from the rectangle that SetRectZoomMode returned, not from
                // the player's final clamped size.
                return (GetCurrentZoomRate(mainView, size));
            }
            catch (Exception ex)
            {
                // Any exception during the layout yields a zoom rate of 1.
                return 1;
            }
        }

        /// <summary>
        /// Performs the same layout as the overload above, but the camera whose PreRegion and
        /// WndMode are updated is the selectedCam field rather than a parameter. It returns 0 for a
        /// zero height, 1 on any exception, and otherwise the zoom rate of the computed rectangle.
        /// </summary>
        private int SetWindowMode(IPCamZoomMode mode, int videoWidth, int videoHeight, int ScreenNo, ref Point VideoSourPlayerLocation, ref Size VideoSourPlayerSize)
        {
            try
            {
                if (videoHeight == 0 || videoHeight == 0) return 0;
                for (int index = 0; index < wnds.VideoSourPlayerlist.Count; index++)
                {
                    wnds.VideoSourPlayerlist[index].SizeChanged -= new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                }

                SizeF size = new SizeF((float)videoWidth, (float)videoHeight);
                Rectangle frameView = new Rectangle(wnds.VideoSourPlayerlist[ScreenNo - 1].Location, wnds.VideoSourPlayerlist[ScreenNo - 1].Size);
                // With one screen, the frame rectangle is measured from (0, 0) instead of the
                // player's location.
                if (wnds.ScreenNumber == 1)
                {
                    frameView.Location = new Point(0, 0);
                }
                // Video Location, Size 설정 추가
                Point VideoLocation = new Point(0, 0);
                VideoLocation.X = wnds.KoWindows[ScreenNo - 1].Location.X;
                VideoLocation.Y = wnds.KoWindows[ScreenNo - 1].Location.Y;
                Rectangle videoView = new Rectangle(VideoLocation, wnds.KoWindows[ScreenNo - 1].Size);
                float zoomfactor = 0;
                RectangleF mainView = SetRectZoomMode(mode, videoView, frameView, size, ref zoomfactor);

                // 등장좌표의 최소값보다 낮은경우 최소값으로 등장
                wnds.VideoSourPlayerlist[ScreenNo - 1].Refresh();
                wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(GetMaxInt(mainView.Location.X), GetMaxInt(mainView.Location.Y));
                wnds.VideoSourPlayerlist[ScreenNo - 1].Width = (int)mainView.Size.Width;
                wnds.VideoSourPlayerlist[ScreenNo - 1].Height = (int)mainView.Size.Height;
                if (zoomfactor != 1)
                {
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.VideoSourPlayerlist[ScreenNo - 1].Location.X, VideoLocation.Y);
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Height = wnds.VideoSourPlayerlist[ScreenNo - 1].Size.Height;
                }
                else
                {
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.VideoSourPlayerlist[ScreenNo - 1].Location.X, VideoLocation.Y);
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Height = wnds.VideoSourPlayerlist[ScreenNo - 1].Size.Height;
                }
                // Centres the player by the same arithmetic as the first overload. X is taken from
                // the window width alone, and the step below corrects it for windows whose X is
                // not 0.
                wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.KoWindows[ScreenNo - 1].Width / 2 - (wnds.VideoSourPlayerlist[ScreenNo - 1].Width / 2), wnds.VideoSourPlayerlist[ScreenNo - 1].Location.Y + (wnds.KoWindows[ScreenNo - 1].Height / 2) - (wnds.VideoSourPlayerlist[ScreenNo - 1].Height / 2));
                int videoSourPlayerWidth = wnds.VideoSourPlayerlist[ScreenNo - 1].Width;
                if (videoSourPlayerWidth >= wnds.KoWindows[ScreenNo - 1].Width)
                {
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Width = wnds.KoWindows[ScreenNo - 1].Width - VERTRES;
                }
                if (wnds.VideoSourPlayerlist[ScreenNo - 1].Location.X < wnds.KoWindows[ScreenNo - 1].Location.X + 2)
                {
                    int xPostion = ((wnds.KoWindows[ScreenNo - 1].Width / 2) - (wnds.VideoSourPlayerlist[ScreenNo - 1].Width / 2));
                    wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.KoWindows[ScreenNo - 1].Location.X + 2 + xPostion, wnds.VideoSourPlayerlist[ScreenNo - 1].Location.Y);
                }

                if (zoomfactor != 1)
                {
                    if (wnds.VideoSourPlayerlist[ScreenNo - 1].Height >= wnds.VideoSourPlayerlist[ScreenNo - 1].Height)
                        wnds.VideoSourPlayerlist[ScreenNo - 1].Height = wnds.VideoSourPlayerlist[ScreenNo - 1].Height;
                }

                for (int index = 0; index < wnds.VideoSourPlayerlist.Count; index++)
                {
                    wnds.VideoSourPlayerlist[index].SizeChanged += new EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                }

                // selectedCam is updated only after its player has its final size; a null
                // selectedCam skips this step.
                if (selectedCam != null)
                {
                    selectedCam.PreRegion = wnds.VideoSourPlayerlist[ScreenNo - 1].ClientRectangle;
                    selectedCam.WndMode = ZoomMode.FitSizeFill; // PoS 현상 개선
                }
                return (GetCurrentZoomRate(mainView, size));
            }
            catch (Exception ex)
            {
                return 1;
            }
        }

        #region Methods

        /// <summary>
        /// Prepares the floating result form: it copies this form's colours and icon, keeps the
        /// form on top, applies frame.CurFont, wires the report buttons and the closing handler,
        /// and moves tbResult into the form. Each handler is removed before it is added, so
        /// repeated calls still leave one subscription and a click runs each handler once.
        /// </summary>
        public void FloatResultFormInit()
        {
            floatResultForm.BackColor = this.BackColor;
            floatResultForm.ForeColor = this.ForeColor;
            floatResultForm.Icon = this.Icon;
            floatResultForm.TopMost = true;

            // tbResult is added after this loop, so the loop does not set its font.
            foreach (Control ctrl in floatResultForm.Controls)
            {
                ctrl.Font = frame.CurFont;
            }

            floatResultForm.btReportWord.Click -= new EventHandler(btSaveAsWord_Click);
            floatResultForm.btReportWord.Click += new EventHandler(btSaveAsWord_Click);
            floatResultForm.btReportWord.Text = oLang.oReadLangFromIni("MainForm", "Text_btReportWord");

            floatResultForm.btReportExecl.Click -= new EventHandler(btSaveAsExcel_Click);
            floatResultForm.btReportExecl.Click += new EventHandler(btSaveAsExcel_Click);
            floatResultForm.btReportExecl.Text = oLang.oReadLangFromIni("MainForm", "Text_btReportExecl");

            // A WinForms control has only one parent at a time, so adding tbResult here removes it
            // from any parent it had before.
            floatResultForm.Controls.Add(tbResult);

            // floatResult의 Label이 다른 컨트롤과 겹침
            tbResult.Dock = DockStyle.None;
            // Dock is cleared so that the explicit Location and Size take effect. The box starts 5
            // pixels below the Word button and fills the rest of the form, leaving 1-pixel
            // margins. Example: a button at Y = 10 with height 30 in a 300 x 400 form gives Y = 45
            // and a size of 298 x 353.
            tbResult.BorderStyle = BorderStyle.FixedSingle;
            tbResult.Location = new Point(1, floatResultForm.btReportWord.Location.Y + floatResultForm.btReportWord.Height + 5);
            tbResult.Size = new Size(floatResultForm.Width - 2, floatResultForm.Height - tbResult.Location.Y - 2);

            floatResultForm.FormClosing -= new FormClosingEventHandler(floatResultForm_FormClosing);
            floatResultForm.FormClosing += new FormClosingEventHandler(floatResultForm_FormClosing);
        }

        /// <summary>
        /// Closing is always cancelled, so the form is hidden and kept for reuse rather than
        /// disposed, and its close button state is reset to Normal. e.Cancel is set even when the
        /// form is null or already disposed.
        /// </summary>
        private void floatResultForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (floatResultForm != null)
                if (!floatResultForm.IsDisposed)
                {
                    floatResultForm.Visible = false;
                    floatResultForm.CloseButtonStatus = ButtonStatus.Normal;
                }
            e.Cancel = true;
        }


        /// <summary>
        /// Shows the selected window's video in the full-screen form. It returns before touching
        /// the form when SelectedWindowIndex is not below PlayerRelays.Length. Otherwise the form
        /// covers the primary screen without a border, IsVideoFullScreen becomes true and the
        /// handlers are wired. All of this happens before any of the later checks can return.
        /// </summary>
        public void FullScreenFormInit()
        {
            if (wnds.SelectedWindowIndex >= PlayerRelays.Length)
                return;

            fullscreenform.BackColor = this.BackColor;
            fullscreenform.ForeColor = this.ForeColor;
            fullscreenform.Location = new Point(0, 0);
            fullscreenform.Size = Screen.PrimaryScreen.Bounds.Size;
            fullscreenform.TopMost = true;

            //FullScreenForm는 최상위 컨트롤 패널이 없었음, 최상위 컨트롤 패널 추가하고, 기존 FullScreenMainPanel의 상위 컨트롤로 지정해주기
            fullscreenform.FullScreenMainPanel.Location = fullscreenform.Location;
            // FullScreenPanel is moved into FullScreenMainPanel and given its location and size.
            // The panel whose handle the players draw into therefore fills the form.
            fullscreenform.FullScreenMainPanel.Dock = DockStyle.Fill;

            fullscreenform.FullScreenPanel.Parent = fullscreenform.FullScreenMainPanel;
            fullscreenform.FullScreenPanel.Location = fullscreenform.FullScreenMainPanel.Location;
            fullscreenform.FullScreenPanel.Width = fullscreenform.FullScreenMainPanel.Width;
            fullscreenform.FullScreenPanel.Height = fullscreenform.FullScreenMainPanel.Height;
            fullscreenform.FormBorderStyle = FormBorderStyle.None;
            IsVideoFullScreen = true;
            // Each handler is removed before it is added, so calling this method again does not
            // stack duplicate subscriptions.
            fullscreenform.FormClosing -= new FormClosingEventHandler(FullScreenForm_FormClosing);
            fullscreenform.FormClosing += new FormClosingEventHandler(FullScreenForm_FormClosing);
            fullscreenform.FullScreenPanel.SizeChanged -= new EventHandler(fullscreenform_FullScreenPanel_SizeChanged);
            fullscreenform.FullScreenPanel.SizeChanged += new EventHandler(fullscreenform_FullScreenPanel_SizeChanged);
            fullscreenform.FullScreenPanel.MouseDown -= new MouseEventHandler(fullscreenform_fullScreenPanel_MouseDown);
            fullscreenform.FullScreenPanel.MouseDown += new MouseEventHandler(fullscreenform_fullScreenPanel_MouseDown);
            fullscreenform.ContextMenuStrip = this.mnFullScreenRight;

            // While monitoring, the student's stream is played. The selected window's label text
            // is parsed as a 1-based index into PhoneList, and int.Parse throws on non-numeric
            // text. An index past the end of the list, or a null entry, returns without playing.
            if (mTeacherStatus == TeacherStatus.Moniting)
            {
                int selectIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);

                if (selectIndex - 1 >= PhoneList.Count) return;
                if (PhoneList[selectIndex - 1] == null) return;

                string StudentUrl = PhoneList[selectIndex - 1].StudentUrl;  //학생 rtmp Url 

                

                // Blocks the current thread for 200 ms before the player handle is opened.
                Thread.Sleep(200);
                Point VideoLocation = new Point(0, 0);
                Size VideoSize = new Size(0, 0);

                FullScreen_player_handle_ = new IntPtr();
                // NT_SP_Open binds a new handle to the full-screen panel's window handle. A
                // non-zero result clears the handle to IntPtr.Zero and shows a message, and this
                // branch then ends without playing.
                UInt32 ret = NT.NTSmartPlayerSDK.NT_SP_Open(out FullScreen_player_handle_, fullscreenform.FullScreenPanel.Handle, 0, IntPtr.Zero);
                if (ret != 0)
                {
                    FullScreen_player_handle_ = IntPtr.Zero;
                    MessageBox.Show("调用NT_SP_Open失败..");
                }
                else
                {
                    // The handle is configured with buffer size MAX_PULL_ADDR_NUM and the other
                    // options, and the URL is set last, just before NT_SP_StartPlay.
                    NT.NTSmartPlayerSDK.NT_SP_SetBuffer(FullScreen_player_handle_, MAX_PULL_ADDR_NUM);
                    NT.NTSmartPlayerSDK.NT_SP_SetRTSPTcpMode(FullScreen_player_handle_, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetMute(FullScreen_player_handle_, 0);
                    NT.NTSmartPlayerSDK.NT_SP_SetFastStartup(FullScreen_player_handle_, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetLowLatencyMode(FullScreen_player_handle_, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetReportDownloadSpeed(FullScreen_player_handle_, 1, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetURL(FullScreen_player_handle_, StudentUrl);

                    UInt32 retplay = NT.NTSmartPlayerSDK.NT_SP_StartPlay(FullScreen_player_handle_);

                    // The video size callback is registered after NT_SP_StartPlay, whatever its
                    // result, with the panel handle passed alongside video_size_call_back_.
                    NT.NTSmartPlayerSDK.NT_SP_SetVideoSizeCallBack(FullScreen_player_handle_, fullscreenform.FullScreenPanel.Handle, video_size_call_back_);

                    if (retplay != 0)
                    {
                        MessageBox.Show("播放失败..");
                    }
                    else
                    {
                    }
                }
            }
            else
            {
                // Decoder path: returns when the selected window has no player object.
                if (Is_hwDecodeSDK)
                {
                    if (hw_Players[wnds.SelectedWindowIndex] == null)
                        return;

                    // fullScreen 출력시 IPC Net Type에 따라 Out Stream 변경되도록 추가
                    NetworkCard myNetCard = (from x in listNetCards where x.IP == HostIP.ToString() select x).FirstOrDefault();
                    // The stream number depends on the local network card whose IP equals HostIP.
                    // If that card is missing or is not InNetwork, the three listed camera types
                    // use stream 0 and all other types use stream 1. On the inside network every
                    // camera uses stream 0. Example: no matching card and an IMX174_1 camera give
                    // stream 0, while any unlisted type gives 1.
                    DVS_MACHINE_TYPE camType = hw_Players[wnds.SelectedWindowIndex].ExpType;
                    int cStreamNum;
                    // 외부망 처리 로직 추가
                    if (myNetCard == null || (int)myNetCard.NetworkType != (int)Connect.NetworkInfo.InNetwork)
                    {
                        switch (camType)
                        {
                            //FHD 고정지원장비이기 때문에 FHD Index
                            case DVS_MACHINE_TYPE.IMX482_1:
                            case DVS_MACHINE_TYPE.IMX174_1:
                            case DVS_MACHINE_TYPE.IMX174_Fps30:
                                cStreamNum = 0;
                                break;
                            default:
                                cStreamNum = 1;
                                break;
                        }
                    }
                    else
                    {
                        cStreamNum = 0;
                    }

                    int retV = 0;
                    int retA = 0;

                    string url = "http://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");

                    if (hw_Players[wnds.SelectedWindowIndex].DirectConnect == false && hw_Players[wnds.SelectedWindowIndex].IP.Contains(":") == false)
                    {
                        url = url.Replace("/cgi-bin", ":" + GettoWanPort(PortType.HTTP, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP) + "/cgi-bin");
                    }

                    // GetVideSize is tried first with true and a 5000 ms limit, then once more
                    // with false. If either size is still 0 after both tries, the resolution falls
                    // back to 1920 x 1080.
                    bool ret = GetVideSize(cStreamNum, hw_Players[wnds.SelectedWindowIndex].IP, true, 5000, ref retV, ref retA);
                    if (!ret)
                    {
                        url = "http://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");
                        ret = GetVideSize(cStreamNum, hw_Players[wnds.SelectedWindowIndex].IP, false, 5000, ref retV, ref retA);
                    }
                    if (retV == 0 || retA == 0)
                    {
                        retV = 1920;
                        retA = 1080;
                    }

                    Point ScreenLocation = new Point(0, 0);
                    Size VideoSize = new Size(0, 0);
                    // The window's current resolution is saved before the pushing block below may
                    // overwrite videoInfo with the full-screen size.
                    _Old_SelectedWindow_Video_Width = videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth;
                    _Old_SelectedWindow_Video_Height = videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight;
                    FullScreen_Video_Width = retV;
                    FullScreen_Video_Height = retA;

                    // Lays out the full-screen panel for the chosen resolution in FitSize mode,
                    // using screen index 0.
                    int nWndMode = FullScreen_SetWindowMode(IPCamZoomMode.FitSize, retV, retA, 0, ref ScreenLocation, ref VideoSize);

                    // Any decoder context the player already has is destroyed, the field is
                    // cleared and IsPlaying is set to false before a new context replaces it in
                    // m_pH264DecCtxl.
                    if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != IntPtr.Zero)
                    {
                        Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                        hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = IntPtr.Zero;
                        hw_Players[wnds.SelectedWindowIndex].IsPlaying = false;
                    }

                    string oUrl = "rtsp://" + hw_Players[wnds.SelectedWindowIndex].IP + "/av0_" + cStreamNum.ToString();
                    if (hw_Players[wnds.SelectedWindowIndex].DirectConnect == false && hw_Players[wnds.SelectedWindowIndex].IP.Contains(":") == false)
                    {
                        oUrl = oUrl.Replace("/av", ":" + GettoWanPort(PortType.RTSP, hw_Players[wnds.SelectedWindowIndex].Wan_CameraIP) + "/av");
                    }

                    Console.WriteLine("test111-2出图=" + oUrl.ToString());
                    // nwidth and nheight are reset to 0 before the new context starts decoding
                    // into the full-screen panel's handle. Delay(150) then waits before the
                    // pushing step.
                    hw_Players[wnds.SelectedWindowIndex].nwidth = hw_Players[wnds.SelectedWindowIndex].nheight = 0;

                    hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = MainForm.Decode_CreateCtrl();
                    MainForm.Decode_StartVideo(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode,
                        fullscreenform.FullScreenPanel.Handle, oUrl);
                    Delay(150);

                    if (isPushing == true)
                    {
                        // full Screen Rc Value Push

                        IsVideoFull_Psuhing = 1;
                        // While pushing, the full-screen resolution replaces the window's entry in
                        // videoInfo and is sent in the text part of the packet.
                        videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth = FullScreen_Video_Width;
                        videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight = FullScreen_Video_Height;

                        // The packet is four single bytes followed by the Encoding.Default bytes
                        // of mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing + "*" + width + "*" +
                        // height, for example URL#1*1920*1080. The same packet is built and sent
                        // twice, and each send is followed by Delay(10).
                        mSendBuf.Clear();
                        byte dx = 0;
                        mSendBuf.Add(dx);
                        byte dy = 0x82;
                        mSendBuf.Add(dy);
                        byte kind = 1; //0:获取rtsp； 1：设置rtsp
                        mSendBuf.Add(kind);
                        byte mode = 0;
                        mSendBuf.Add(mode);
                        byte[] bytes = Encoding.Default.GetBytes(mTeacherAndStaduURL);
                        bytes = Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());
                        mSendBuf.AddRange(bytes);
                        mUdp.Send(mSendBuf.ToArray());

                        Delay(10);

                        mSendBuf.Clear();
                        dx = 0;
                        mSendBuf.Add(dx);
                        dy = 0x82;
                        mSendBuf.Add(dy);
                        kind = 1; //0:获取rtsp； 1：设置rtsp
                        mSendBuf.Add(kind);
                        mode = 0;
                        mSendBuf.Add(mode);
                        bytes = Encoding.Default.GetBytes(mTeacherAndStaduURL);
                        bytes = Encoding.Default.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString() + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString());
                        mSendBuf.AddRange(bytes);
                        mUdp.Send(mSendBuf.ToArray());
                        Delay(10);
                    }
                    else
                        IsVideoFull_Psuhing = 0;
                }
                else
                {
                    // Relay path: plays the selected relay's stream in a new player handle on the
                    // full-screen panel. FullScreenPlayer is replaced with a one-element array
                    // whose element is left null here.
                    SmartRelayDemo.nt_stream_relay_wrapper pPlayerRelay = PlayerRelays[wnds.SelectedWindowIndex];
                    FullScreenPlayer = new SmartRelayDemo.nt_stream_relay_wrapper[1];

                    int id = 0;
                    int retV = 0;
                    int retA = 0;

                    string url = "http://" + pPlayerRelay.IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword");
                    // Uses the same true-then-false retry and the same 1920 x 1080 fallback as the
                    // decoder path, but with a 2000 ms limit.
                    bool ret = GetVideSize(id, pPlayerRelay.IP, true, 2000, ref retV, ref retA);
                    if (!ret)
                    {
                        url = "http://" + pPlayerRelay.IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword");
                        ret = GetVideSize(id, pPlayerRelay.IP, false, 2000, ref retV, ref retA);
                    }
                    if (retV == 0 || retA == 0)
                    {
                        retV = 1920;
                        retA = 1080;
                    }
                    Point ScreenLocation = new Point(0, 0);
                    Size VideoSize = new Size(0, 0);
                    FullScreen_Video_Width = retV;
                    FullScreen_Video_Height = retA;
                    int nWndMode = FullScreen_SetWindowMode(IPCamZoomMode.FitSize, retV, retA, 0, ref ScreenLocation, ref VideoSize);

                    // The relay path always requests stream 0 and adds no WAN port to the URL.
                    string FullScreenOutUrl = "rtsp://" + pPlayerRelay.IP.ToString() + "/av0_" + id.ToString();

                    FullScreen_player_handle_ = new IntPtr();
                    // If NT_SP_Open fails, the handle is cleared, a message is shown and the
                    // method returns before any option is set.
                    UInt32 ret1 = NT.NTSmartPlayerSDK.NT_SP_Open(out FullScreen_player_handle_, fullscreenform.FullScreenPanel.Handle, 0, IntPtr.Zero);
                    if (ret1 != 0)
                    {
                        FullScreen_player_handle_ = IntPtr.Zero;
                        MessageBox.Show("调用NT_SP_Open失败..");
                        return;
                    }

                    NT.NTSmartPlayerSDK.NT_SP_SetBuffer(FullScreen_player_handle_, MAX_PULL_ADDR_NUM);
                    NT.NTSmartPlayerSDK.NT_SP_SetRTSPTcpMode(FullScreen_player_handle_, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetMute(FullScreen_player_handle_, 0);
                    NT.NTSmartPlayerSDK.NT_SP_SetFastStartup(FullScreen_player_handle_, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetLowLatencyMode(FullScreen_player_handle_, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetReportDownloadSpeed(FullScreen_player_handle_, 1, 1);
                    NT.NTSmartPlayerSDK.NT_SP_SetURL(FullScreen_player_handle_, FullScreenOutUrl);
                    // No video size callback is registered in this path; a non-zero result from
                    // NT_SP_StartPlay only shows a message.
                    UInt32 retplay = NT.NTSmartPlayerSDK.NT_SP_StartPlay(FullScreen_player_handle_);

                    if (retplay != 0)
                    {
                        MessageBox.Show("播放失败..");
                    }
                    else
                    {
                    }
                }
            }
        }
        #endregion
    }
}
