/*
 * Keeps the main window's camera controls in step with the selected camera, and handles the
 * full-screen drawing toolbar. Two refresh routines read each image property of a CamUi (support
 * flag, range, value, auto flag) into the VideoParam sliders and checkboxes and into the lower
 * toolbar's zoom slider. Each control's change handler is detached while its value is set from
 * code, then reattached. The click handlers share state held on the form: the selected camera, the
 * AppMode and StartMode of frame, IsVideoFullScreen, and the pop-up tool forms, each of which is
 * created again only when null or disposed. Drawing requests reach the KoDraw control VideoDraw
 * through working mode, mouse state and parameter calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AForge.Video;
using AxKoDrawLib;
using ThoughtWorks.QRCode.Codec;
using System.Threading;
using System.Management;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using log4net;
using System.Runtime.Serialization.Json;

using Veltetec.oComponent;
using Veltetec.oTool;
using System.Security.Cryptography;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        /// <summary>
        /// Copies the selected camera's brightness, contrast, saturation, white balance, focus and
        /// zoom into the controls. It shows a property's controls only when its Support equals 1
        /// and hides them otherwise. Unlike RefreshPropSetting, it runs no matter whether the
        /// device is wireless. It does nothing when no camera is selected.
        /// </summary>
        private void WifiRefreshVideoParam()
        {
            //20190731. modify to avoid UI remains.
            System.Threading.Thread.Sleep(1);

            // Every cam access below depends on this early return, so the later cam checks cannot
            // see null.
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            VideoParam video = frame.VideoParam;

            // 亮度
            if (cam.Brightness.Support == 1)
            {
                // The label and the slider share one visibility so they appear and disappear
                // together.
                video.LbteBrightness.Visible = video.TeBrightness.Visible = true;
                // Max and Min are set before Value so the camera's current value falls inside the
                // slider's new range.
                video.TeBrightness.Max = cam.Brightness.Max;
                video.TeBrightness.Min = cam.Brightness.Min;
                // The change handler is detached while Value is set from code, so loading the
                // camera's value does not fire the handler and send the same value back to the
                // camera.
                video.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                //20190620. modify to avoid Wifi cam value change problem.
                video.TeBrightness.Value = cam.Brightness.Val;
                video.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                // Removing before adding means MouseUp ends up with exactly one subscription,
                // however many times this refresh runs. Removing a delegate that was never added
                // has no effect.
                video.TeBrightness.MouseUp -= new MouseEventHandler(TeBrightness_MouseUp);
                video.TeBrightness.MouseUp += new MouseEventHandler(TeBrightness_MouseUp);
            }
            else
            {
                video.LbteBrightness.Visible = video.TeBrightness.Visible = false;
            }

            //20190731. modify to avoid UI remains.
            System.Threading.Thread.Sleep(1);

            // 对比
            if (cam.Contrast.Support == 1)
            {
                video.LbteContrast.Visible = video.TeContrast.Visible = true;
                video.TeContrast.Max = cam.Contrast.Max;
                video.TeContrast.Min = cam.Contrast.Min;
                video.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                //20190620. modify to avoid Wifi cam value change problem.
                video.TeContrast.Value = cam.Contrast.Val;
                video.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                video.TeContrast.MouseUp -= new MouseEventHandler(TeContrast_MouseUp);
                video.TeContrast.MouseUp += new MouseEventHandler(TeContrast_MouseUp);
            }
            else
            {
                video.LbteContrast.Visible = video.TeContrast.Visible = false;
            }

            //20190731. modify to avoid UI remains.
            System.Threading.Thread.Sleep(1);

            // 饱和
            if (cam.Saturation.Support == 1)
            {
                video.LbteSaturation.Visible = video.TeSaturation.Visible = true;
                video.TeSaturation.Max = cam.Saturation.Max;
                video.TeSaturation.Min = cam.Saturation.Min;
                video.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                //20190620. modify to avoid Wifi cam value change problem.
                video.TeSaturation.Value = cam.Saturation.Val;
                video.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
                video.TeSaturation.MouseUp -= new MouseEventHandler(TeSaturation_MouseUp);
                video.TeSaturation.MouseUp += new MouseEventHandler(TeSaturation_MouseUp);
            }
            else
            {
                video.LbteSaturation.Visible = video.TeSaturation.Visible = false;
            }

            //20190731. modify to avoid UI remains.
            System.Threading.Thread.Sleep(1);

            // 白平衡
            if (cam.WhiteBalance.Support == 1)
            {
                // The checkbox and slider are both tied to the same WhiteBalance.Support flag.
                video.CkWb.Visible = video.TeWb.Visible = true;
                video.TeWb.Max = cam.WhiteBalance.Max;
                video.TeWb.Min = cam.WhiteBalance.Min;
                video.TeWb.TrackValueChaned -= new EventHandler(TeWb_ValueChaned);
                //20190620. modify to avoid Wifi cam value change problem.
                video.TeWb.Value = cam.WhiteBalance.Val;
                video.TeWb.TrackValueChaned += new EventHandler(TeWb_ValueChaned);

                // The CheckedChanged handler is detached across the Checked assignment, so loading
                // the state does not count as a user toggle.
                video.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                // Flag 1 checks the box and disables the manual slider. Any other flag leaves the
                // slider enabled. For example, Flag = 0 gives Checked = false and TeWb.Enabled =
                // true.
                video.CkWb.Checked = cam.WhiteBalance.Flag == 1 ? true : false;
                video.TeWb.Enabled = !video.CkWb.Checked;
                video.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);

                video.TeWb.MouseUp -= new MouseEventHandler(TeWb_MouseUp);
                video.TeWb.MouseUp += new MouseEventHandler(TeWb_MouseUp);
            }
            else
            {
                video.CkWb.Visible = video.TeWb.Visible = false;
            }

            //20190731. modify to avoid UI remains.
            System.Threading.Thread.Sleep(1);

            // tilt
            if (cam.Tilt.Support == 1)
            {
                // For this one device ID the tilt value is reset to 0. Tilt has no slider, so the
                // value changes only on the CamUi object.
                if (cam.IsDevice("04f2", "300a")==true)
                {
                    cam.Tilt.Val = 0;
                }
            }

            //20190731. modify to avoid UI remains.
            System.Threading.Thread.Sleep(1);

            // 缩放
            theLowerToolbar.KoPaVideoTeZoom.Max = 200;
            theLowerToolbar.KoPaVideoTeZoom.Min = 5;
            if (cam != null)
            {
                theLowerToolbar.KoPaVideoTeZoom.TrackValueChaned -= new EventHandler(KoPaVideoTezoom_ValueChaned);
                //20190619. modify to avoid Wifi cam value change problem.
                theLowerToolbar.KoPaVideoTeZoom.Value = cam.GetZoomRateToKodraw;
  
                theLowerToolbar.KoPaVideoTeZoom.TrackValueChaned += new EventHandler(KoPaVideoTezoom_ValueChaned);
            }
            theLowerToolbar.KoPaVideoTeZoom.MouseUp -= new MouseEventHandler(KoPaVideoTezoom_MouseUp);
            theLowerToolbar.KoPaVideoTeZoom.MouseUp += new MouseEventHandler(KoPaVideoTezoom_MouseUp);
            // The zoom control panel is hidden on every path through this method.
            theLowerToolbar.ZoomControl.Visible = false;
            // 影片無缩放

            // 自动对焦
            if (cam.Focus.Support == 1)
            {
                // For this device ID the focus slider, the auto-focus checkbox and the BtTraf
                // button are all hidden, even when focus is supported.
                if (cam.IsDevice("04f2", "300e"))   //avoid crash in WIFI.
                {
                    video.Teautoaf.Visible = false;
                    video.Ckautoaf.Visible = false;
                    theLowerToolbar.BtTraf.Visible = false;
                }
                else
                {
                    video.Teautoaf.Visible = video.Ckautoaf.Visible = true;
                    video.Teautoaf.Max = cam.Focus.Max;
                    video.Teautoaf.Min = cam.Focus.Min;
                    // Flag is forced to 2 just before it is read back. So the Ckautoaf test below
                    // always comes out false, the box is unchecked, and the focus slider is
                    // enabled.
                    cam.Focus.Flag = 2;
                    video.Teautoaf.TrackValueChaned -= new EventHandler(Teautoaf_ValueChaned);
                    //20190620. modify to avoid Wifi cam value change problem.
                    video.Teautoaf.Value = cam.Focus.Val;
                    video.Teautoaf.TrackValueChaned += new EventHandler(Teautoaf_ValueChaned);

                    video.Ckautoaf.CheckedChanged -= new EventHandler(Ckautoaf_CheckedChanged);
                    video.Ckautoaf.Checked = cam.Focus.Flag == 1 ? true : false;
                    video.Teautoaf.Enabled = !video.Ckautoaf.Checked;
                    video.Ckautoaf.CheckedChanged += new EventHandler(Ckautoaf_CheckedChanged);

                    video.Teautoaf.MouseUp -= new MouseEventHandler(Teautoaf_MouseUp);
                    video.Teautoaf.MouseUp += new MouseEventHandler(Teautoaf_MouseUp);
                }
            }
            else
            {
                // Hiding BtTraf here as well keeps the toolbar button in line with the hidden
                // focus controls.
                video.Teautoaf.Visible = video.Ckautoaf.Visible = false;
                theLowerToolbar.BtTraf.Visible = false;
            }
        }
        /// <summary>
        /// Rebuilds the property controls for the given camera. Device checks read
        /// frame.SelectedCam, while ranges and values come from cam. The LED, snapshot-option and
        /// flip/rotate controls are set up first, then a device-specific LED override is applied.
        /// For non-wireless devices only, it reloads the property sliders, the resolution and
        /// file-type selections, and the zoom visibility. It ends by refreshing the full-screen
        /// drawing toolbar in preview mode.
        /// </summary>
        private void RefreshPropSetting(CamUi cam)
        {
            if (cam == null) return;

            VideoParam video = frame.VideoParam;
            // A non-wireless device gets the LED checkbox, slider and toolbar LED button. Both
            // branches hide the snapshot resolution picker and show the file-type picker.
            if (frame.SelectedCam.IsDevice("wireless", "cam")== false)
            {

                    videoParam.CkLed.Visible = videoParam.TeLed.Visible = true;
                    this.theLowerToolbar.LedUser1.Visible = true;

                    this.videoParam.CbSnapRes.Visible = this.videoParam.Label2.Visible = false;
                    this.videoParam.CbSnapFileType.Visible = this.videoParam.Label3.Visible = true;
                
            }
            else
            {

				this.videoParam.CbSnapRes.Visible = this.videoParam.Label2.Visible = false;
                this.videoParam.CbSnapFileType.Visible = this.videoParam.Label3.Visible = true;
                
            }

            // Flip and rotate are offered only in Capture mode and only when the preview graph is
            // not DynamicEditClip_F1.
            if(frame.CamMode == SplitMode.Capture 
                && !(frame.SelectedCam.PreGraphType == PreGraphType.DynamicEditClip_F1))
            {
                theLowerToolbar.Flip.Visible = theLowerToolbar.TeRotate.Visible = true;
            }
            else
            {
                theLowerToolbar.Flip.Visible = theLowerToolbar.TeRotate.Visible = false;
            }

            // Mic沒有LED提示
            if (frame.SelectedCam.IsDevice("04f2", "a007") == true)
            {
				this.videoParam.TeLed.Visible = this.videoParam.CkLed.Visible = false;
                this.theLowerToolbar.LedUser1.Visible = false;
            }

            // Wifi無法使用IO Ctrl讀取illum sigval的值,只能在UI隱藏了
            if (frame.SelectedCam.IsDevice("wireless", "cam") == false)
            {
                if (frame.SelectedCam.IsDevice("wireless", "cam") == true) { System.Threading.Thread.Sleep(MAX_PULL_ADDR_NUM); }

                // 亮度
                if (cam.Brightness.Support == 1)
                {
                    // Same pattern as WifiRefreshVideoParam: show the controls, set the range,
                    // then load the value with the change handler detached.
                    video.LbteBrightness.Visible = video.TeBrightness.Visible = true;
                    video.TeBrightness.Max = cam.Brightness.Max;
                    video.TeBrightness.Min = cam.Brightness.Min;
                    video.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                    //20190620. modify to avoid Wifi cam value change problem.
                    video.TeBrightness.Value = cam.Brightness.Val;
                    video.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                    video.TeBrightness.MouseUp -= new MouseEventHandler(TeBrightness_MouseUp);
                    video.TeBrightness.MouseUp += new MouseEventHandler(TeBrightness_MouseUp);
                }
                else
                {
                    video.LbteBrightness.Visible = video.TeBrightness.Visible = false;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam") == true) { System.Threading.Thread.Sleep(MAX_PULL_ADDR_NUM); }

                // 對比
                if (cam.Contrast.Support == 1)
                {
                    video.LbteContrast.Visible = video.TeContrast.Visible = true;
                    video.TeContrast.Max = cam.Contrast.Max;
                    video.TeContrast.Min = cam.Contrast.Min;
                    video.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                    //20190620. modify to avoid Wifi cam value change problem.
                    video.TeContrast.Value = cam.Contrast.Val;
                    video.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                    video.TeContrast.MouseUp -= new MouseEventHandler(TeContrast_MouseUp);
                    video.TeContrast.MouseUp += new MouseEventHandler(TeContrast_MouseUp);
                }
                else
                {
                    video.LbteContrast.Visible = video.TeContrast.Visible = false;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam") == true) { System.Threading.Thread.Sleep(MAX_PULL_ADDR_NUM); }

                // 飽和
                if (cam.Saturation.Support == 1)
                {
                    video.LbteSaturation.Visible = video.TeSaturation.Visible = true;
                    video.TeSaturation.Max = cam.Saturation.Max;
                    video.TeSaturation.Min = cam.Saturation.Min;
                    video.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                    //20190620. modify to avoid Wifi cam value change problem.
                    video.TeSaturation.Value = cam.Saturation.Val;
                    video.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);

                    video.TeSaturation.MouseUp -= new MouseEventHandler(TeSaturation_MouseUp);
                    video.TeSaturation.MouseUp += new MouseEventHandler(TeSaturation_MouseUp);
                }
                else
                {
                    video.LbteSaturation.Visible = video.TeSaturation.Visible = false;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam") == true) { System.Threading.Thread.Sleep(MAX_PULL_ADDR_NUM); }

                // 白平衡
                if (cam.WhiteBalance.Support == 1)
                {
                    video.CkWb.Visible = video.TeWb.Visible = true;
                    video.TeWb.Max = cam.WhiteBalance.Max;
                    video.TeWb.Min = cam.WhiteBalance.Min;
                    video.TeWb.TrackValueChaned -= new EventHandler(TeWb_ValueChaned);
                    //20190620. modify to avoid Wifi cam value change problem.
                    video.TeWb.Value = cam.WhiteBalance.Val;
                    video.TeWb.TrackValueChaned += new EventHandler(TeWb_ValueChaned);

                    video.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                    // WhiteBalance.Flag 1 means automatic: the box is checked and the manual
                    // slider is disabled.
                    video.CkWb.Checked = cam.WhiteBalance.Flag == 1 ? true : false;
                    video.TeWb.Enabled = !video.CkWb.Checked;
                    video.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);

                    video.TeWb.MouseUp -= new MouseEventHandler(TeWb_MouseUp);
                    video.TeWb.MouseUp += new MouseEventHandler(TeWb_MouseUp);
                }
                else
                {
                    video.CkWb.Visible = video.TeWb.Visible = false;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam") == true) { System.Threading.Thread.Sleep(MAX_PULL_ADDR_NUM); }

                // tilt
                if (cam.Tilt.Support == 1)
                {
                    // Tilt is reset to 0 for this device ID only. No control is updated.
                    if (cam.IsDevice("04f2", "300a")==true)
                    {
                        cam.Tilt.Val = 0;
                    }
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam") == true) { System.Threading.Thread.Sleep(MAX_PULL_ADDR_NUM); }

                // 缩放
                theLowerToolbar.KoPaVideoTeZoom.Max = 200;
                theLowerToolbar.KoPaVideoTeZoom.Min = 5;
                if (cam != null)
                {
                    theLowerToolbar.KoPaVideoTeZoom.TrackValueChaned -= new EventHandler(KoPaVideoTezoom_ValueChaned);

                    //20190620. modify to avoid Wifi cam value change problem.
                    theLowerToolbar.KoPaVideoTeZoom.Value = cam.GetZoomRateToKodraw;
                    theLowerToolbar.KoPaVideoTeZoom.TrackValueChaned += new EventHandler(KoPaVideoTezoom_ValueChaned);
                }
                theLowerToolbar.KoPaVideoTeZoom.MouseUp -= new MouseEventHandler(KoPaVideoTezoom_MouseUp);
                theLowerToolbar.KoPaVideoTeZoom.MouseUp += new MouseEventHandler(KoPaVideoTezoom_MouseUp);
                // The zoom panel is hidden here but may be shown again by the resolution test
                // further down, which runs later and decides the final state.
                theLowerToolbar.ZoomControl.Visible = false;
                // 影片無缩放

                // 自动对焦
                if (cam.Focus.Support == 1)
                {
                    if (cam.IsDevice("04f2", "300e")) //avoid crash in WIFI.
                    {
                        video.Teautoaf.Visible = video.Ckautoaf.Visible = false;
                        theLowerToolbar.BtTraf.Visible = false;
                    }
                    else
                    {
                        video.Teautoaf.Visible = video.Ckautoaf.Visible = true;
                        video.Teautoaf.Max = cam.Focus.Max;
                        video.Teautoaf.Min = cam.Focus.Min;
                        // Flag is set to 2 before it is read, so Ckautoaf ends up unchecked and
                        // Teautoaf starts enabled. The wireless test below may disable it again.
                        cam.Focus.Flag = 2;
                        video.Teautoaf.TrackValueChaned -= new EventHandler(Teautoaf_ValueChaned);
                        //20190620. modify to avoid Wifi cam value change problem.
                        video.Teautoaf.Value = cam.Focus.Val;
                        video.Teautoaf.TrackValueChaned += new EventHandler(Teautoaf_ValueChaned);

                        video.Ckautoaf.CheckedChanged -= new EventHandler(Ckautoaf_CheckedChanged);
                        video.Ckautoaf.Checked = cam.Focus.Flag == 1 ? true : false;
                        video.Teautoaf.Enabled = !video.Ckautoaf.Checked;
                        video.Ckautoaf.CheckedChanged += new EventHandler(Ckautoaf_CheckedChanged);

                        video.Teautoaf.MouseUp -= new MouseEventHandler(Teautoaf_MouseUp);
                        video.Teautoaf.MouseUp += new MouseEventHandler(Teautoaf_MouseUp);

                        // Checks cam rather than frame.SelectedCam. If this passes, the focus
                        // slider stays visible but is disabled after the enable step above.
                        if (cam.IsDevice("wireless", "cam"))
                        {
                            //20201001. add for WIFI.
                            video.Teautoaf.Enabled = false;
                        }
                    }
                        
                }
                else
                {
                    video.Teautoaf.Visible = video.Ckautoaf.Visible = false;
                    theLowerToolbar.BtTraf.Visible = false;
                }

                // Selects the combo box items equal to the camera's stored preview resolution,
                // snapshot resolution and file type.
                videoParam.CbPreviewRes.SelectedItem = frame.SelectedCam.PreviewRes;
                videoParam.CbSnapRes.SelectedItem = frame.SelectedCam.SnapRes;
                videoParam.CbSnapFileType.SelectedItem = frame.SelectedCam.SnapFileType;


                string SelectedPreviewRes = frame.SelectedCam.PreviewRes;
                string SelectedSnapRes = frame.SelectedCam.SnapRes;
                // The width is the text before the "×" sign, so "1280×720" gives 1280. If either
                // string has no "×", IndexOf returns -1 and Substring throws
                // ArgumentOutOfRangeException. Text before the sign that is not a number makes
                // int.Parse throw FormatException.
                int SelectedPreviewResoWidth = int.Parse(SelectedPreviewRes.Substring(0, SelectedPreviewRes.IndexOf("×")));
                int SelectedSnapResoWidth = int.Parse(SelectedSnapRes.Substring(0, SelectedSnapRes.IndexOf("×")));


                // Zoom is hidden only when both widths are above 1024. Preview 1920 with snapshot
                // 2592 hides it. Preview 640 with snapshot 2592 shows it.
                if ((SelectedPreviewResoWidth > 1024) && (SelectedSnapResoWidth > 1024) )
                {
                    theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = false;
                }
                else
                {
                    theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = true;
                }
            }

            // The full tool form may be null or already closed, so both are checked before its
            // toolbar is touched. Only Preview mode refreshes it.
            if (fulltoolform != null)
            {
                if (!(fulltoolform.IsDisposed))
                {
                    if (frame.AppMode == AppMode.Preview)
                    {
                        FindControl(fulltoolform.fulldrawTool2);
                    }
                }

            }


        }

        /// <summary>
        /// When the video host panel is resized in Preview mode, the selected camera's preview
        /// region is set to the panel's new client area and its status is set back to Previewing.
        /// </summary>
        private void frame_openCams_SizeChanged(object sender, EventArgs e)
        {

            CamUi cam = frame.SelectedCam;

            if (cam == null) return;

            if (frame.AppMode == AppMode.Preview)
            {
                cam.PreRegion = frame.openCams.ClientRectangle;
                cam.VideoStatus = VideoStatus.Previewing;
            }
        }
        void VideoDraw_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {
           
           
        }

        /// <summary>
        /// A right-button release on the drawing surface opens the full-screen context menu at the
        /// cursor, but only while video is full screen.
        /// </summary>
        private void KoWnd_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            CamUi cam = frame.SelectedCam;

            if (cam == null) return;

            if (IsVideoFullScreen)
            {
                mnFullScreenRight.Show(Control.MousePosition.X, Control.MousePosition.Y);
                mnFullScreenRight.Refresh();
            }
        }
        
        /// <summary>
        /// Saves a snapshot only in Preview mode with Booth start mode. The full-screen or windowed
        /// capture routine is chosen by IsVideoFullScreen.
        /// </summary>
        private void fulldrawTool2BtSave_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            if (frame.AppMode == AppMode.Preview && frame.StartMode == StartMode.Booth)
            {
                if (IsVideoFullScreen)
                {
                    CutImageFullScreenWithDll();
                }
                else
                {
                    CutImageWithDll();
                }
            }
        }
        /// <summary>
        /// Lists devices through mOnvifLib by asking for stream indexes 0, 1, 2 and so on, until a
        /// call returns something other than 1. The do-while always makes at least one call.
        /// </summary>
        public void GetIPCam()
        {
            uint StreamNum;
            uint Device_id;
            string vendor = "";
            string model = "";
            string custom = "";
            uint width1=0, height1=0, width2=0, height2=0, width3=0, height3=0;
            string version = "";
            string uart_mode = "";
            string alarm_out = "";
            string alarm_in = "";
            StreamNum = 0;
            do
            {
                // Every value is returned through out parameters. Values from a call that does not
                // return 1 are thrown away, because the callback below runs only on success.
                Device_id = mOnvifLib.GetDeviceHardwareProperty(StreamNum, out uint machineTypes, out vendor, out model, out custom, out width1, out height1, out version, out uart_mode, out alarm_out, out alarm_in, out width2, out height2, out width3, out height3);

                if (Device_id == 1)
                {
                    // The custom string is copied to unmanaged memory as ANSI text, because the
                    // callback takes a pointer. The uint sizes are cast to int for the callback's
                    // signature.
                    EnumCallbackX64((DVS_MACHINE_TYPE)machineTypes, vendor, model, Marshal.StringToHGlobalAnsi(custom), (int)width1, (int)height1, version, uart_mode, alarm_out, alarm_in, (int)width2, (int)height2, (int)width3, (int)height3);
                }
                StreamNum++;
            } while (Device_id == 1);
        }
        /// <summary>
        /// Switches the drawing surface into drag-drawing, after closing the other pop-up tool
        /// forms, and marks the drag button as selected. VideoDraw is changed only when the video
        /// is not full screen.
        /// </summary>
        private void fulldrawTool2BtDrag_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            this.CloseOtherForm();

            this.fulltoolform.fulldrawTool2.BtDrag.Selected = true;      

            if (!IsVideoFullScreen)
            {
                // The working mode is set only when it differs, so repeated clicks do not reset a
                // mode that is already active.
                if (VideoDraw.KoGetWorkingMode() != (int)EWorkingMode.ewmDrawDrag)
                    this.VideoDraw.KoSetWorkingMode((int)EWorkingMode.ewmDrawDrag);
                this.VideoDraw.KoSetFunctionMode(10);
                this.VideoDraw.KoSetMouseState((int)EMouseState.msDraw);
            }
        }
        /// <summary>
        /// Makes sure VideoDraw is in draw-drag mode, reactivates the main form in Preview Booth
        /// mode, and opens the shape picker unless one is already open.
        /// </summary>
        private void fulldrawTool2BtShape_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            this.CloseOtherForm();
            if (VideoDraw.KoGetWorkingMode() != (int )EWorkingMode.ewmDrawDrag)
             VideoDraw.KoSetWorkingMode((int)EWorkingMode.ewmDrawDrag);

            if (frame.AppMode == AppMode.Preview && frame.StartMode == StartMode.Booth)
            {
                this.MainForm_Activated();
            }

            if (shapeform == null || shapeform.IsDisposed)
            {
                // The form is shown before its Location is set, so it is placed where the cursor
                // is at that moment. Its lower right corner lands at the cursor's X, 20 pixels
                // below the cursor's Y.
                shapeform = new ShapeForm();
                ShapeFormInit();
                shapeform.Show();
                shapeform.Location = new Point(Control.MousePosition.X - shapeform.Width, Control.MousePosition.Y - shapeform.Height + 20);
            }
        }
        /// <summary>
        /// Opens the measure tool form next to the cursor in the same way as the shape picker. This
        /// handler does not check for a selected camera and does not change the drawing mode.
        /// </summary>
        private void fulldrawTool2BtMeasure_Click(object sender, EventArgs e)
        {
            this.CloseOtherForm();

            if (measureform == null || measureform.IsDisposed)
            {
                measureform = new MeasureForm();
                MeasureFormInit();
                measureform.Show();
                measureform.Location = new Point(Control.MousePosition.X - measureform.Width, Control.MousePosition.Y - measureform.Height + 20);
            }

        }

        private void BtDocFullScreenExit_Click(object sender, EventArgs e)
        {  
        }

        /// <summary>
        /// Leaves video full screen. It hides the full-screen form, moves the camera panel back
        /// into spEx3.Panel1, and restores the toolbar forms. The zoom mode comes from whichever
        /// ChangeScreen button is selected, and the full-screen context menu handlers are removed.
        /// In Preview Booth mode the full tool form is then rebuilt.
        /// </summary>
        private void BtVideoFullScreenExit_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            this.CloseOtherForm();

            // The flag is cleared first, so handlers that test IsVideoFullScreen during the steps
            // below already see windowed mode.
            IsVideoFullScreen = false;

            this.Visible = true;
            if (frame.SelectedCam != null)
            {
                if (frame.StartMode == StartMode.Booth)
                {
                    fulltoolform.fulldrawTool2.BtVideoFullScreenExit.Visible = false;
                }
            }
            fullscreenform.Visible = false;
            // Moving the panel back under the splitter puts the video into the normal layout
            // again.
            frame.openCams.Parent = this.spEx3.Panel1;

            SetFocus(cam.HwndVideo); // 設定焦點在自己的Panel上
            cam.ScreenMode = ScreenMode.Normal;
            cam.WndMode = cam.WndMode;
            if (FormMenu != null)
            {
                if (!(FormMenu.IsDisposed))
                {
                    FormMenu.Visible = true;
                }
            }
            if (fulltoolform != null)
            {
                if (!(fulltoolform.IsDisposed))
                {
                    fulltoolform.Visible = true;
                }
            }
            // Bt0 restores actual size, Bt1 fit-to-width and Bt2 fit-to-window. If none is
            // selected, the WndMode already assigned above stays in place.
            if (theLowerToolbar.ChangeScreen.Bt0.Selected)
            {
                cam.ScreenMode = ScreenMode.Normal;
                cam.WndMode = ZoomMode.Actual;
                cam.CursorFunction = CursorFunction.Arrow;
                cam.CursorFunction = CursorFunction.Hand;
            }
            else if (theLowerToolbar.ChangeScreen.Bt1.Selected)
            {
                cam.ScreenMode = ScreenMode.Normal;
                cam.WndMode = ZoomMode.FitWidthScale;
                cam.CursorFunction = CursorFunction.Arrow;
                cam.CursorFunction = CursorFunction.Hand;
            }
            else if (theLowerToolbar.ChangeScreen.Bt2.Selected)
            {
                cam.ScreenMode = ScreenMode.Normal;
                cam.WndMode = ZoomMode.FitSize;
                cam.CursorFunction = CursorFunction.Hand;
            }

            // The toolbar combo box is given the same index as ChangeScreen, so both show the same
            // zoom choice.
            theLowerToolbar.tsComboBox_changeScreen.SelectedIndex = theLowerToolbar.ChangeScreen.SelectedIndex;

            // The context menu is removed and the full-screen menu items lose their handlers, so
            // they do nothing in windowed mode.
            frame.openCams.ContextMenuStrip = null;
            mnRightFullScreenFitWidthScale.Click -= new EventHandler(mnRightFullScreenFitWidthScale_Click);
            mnRightFullScreenActual.Click -= new EventHandler(mnRightFullScreenActual_Click);
            mnRightFullScreenFitSizeScale.Click -= new EventHandler(mnRightFullScreenFitSizeScale_Click);
            mnRightFullScreenQuit.Click -= new EventHandler(mnRightFullScreenQuit_Click);

            VideoDrawinit();

            if (frame.AppMode == AppMode.Preview && frame.StartMode == StartMode.Booth)
            {
                if (fulltoolform != null)
                {
                    if (!(fulltoolform.IsDisposed))
                    {
                        // Close on this shown, modeless form also disposes it, so the test below
                        // then passes and a fresh FullToolForm is created and initialised.
                        fulltoolform.Close();
                    }
                }

                if (fulltoolform == null || fulltoolform.IsDisposed)
                {
                    fulltoolform = new FullToolForm();
                    FullToolFormInit();
                    fulltoolform.Show();
                }
            }
        }      
        /// <summary>
        /// Opens the colour picker beside the cursor after making sure VideoDraw is in draw-drag
        /// mode. The picker opens only if none is already alive.
        /// </summary>
        private void fulldrawTool2Btcolor_Click(object sender, EventArgs e)
        {         
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            this.CloseOtherForm();

            if (VideoDraw.KoGetWorkingMode() != (int)EWorkingMode.ewmDrawDrag)
                this.VideoDraw.KoSetWorkingMode((int)EWorkingMode.ewmDrawDrag);

            if (frame.AppMode == AppMode.Preview && frame.StartMode == StartMode.Booth)
            {
                this.MainForm_Activated();
            }

            if (colorform == null || colorform.IsDisposed)
            {
                colorform = new ColorForm();
                ColorFormInit();
                colorform.Show();
                // If placing the form left of the cursor would push it past the screen's left
                // edge, X is set to 10. For example, cursor X 100 with form width 200 gives -100,
                // which is below 1, so X becomes 10.
                if (Control.MousePosition.X - colorform.Width < 1)
                    colorform.Location = new Point(10, Control.MousePosition.Y - colorform.Height + 20);
                else
                    colorform.Location = new Point(Control.MousePosition.X - colorform.Width, Control.MousePosition.Y - colorform.Height + 20);
            }
        }
        /// <summary>
        /// Selects line width 7: clears the check marks on the other six width labels and ticks the
        /// seventh. In full screen it only records the width. Otherwise it records the width and
        /// sends a fixed series of parameter calls to VideoDraw.
        /// </summary>
        private void linewidth7_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            EDrawArgument arg1 = KodarwParam;
            EDrawArgument arg2 = EDrawArgument.argSetLineWidth;
            // The argument pair is normally the current KodarwParam followed by line width. When
            // the current parameter is back colour, the two are swapped, so line width comes
            // first.
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                arg1 = EDrawArgument.argSetLineWidth;
                arg2 = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linewidth1.Text = "";
            fulltoolform.linewidth2.Text = "";
            fulltoolform.linewidth3.Text = "";
            fulltoolform.linewidth4.Text = "";
            fulltoolform.linewidth5.Text = "";
            fulltoolform.linewidth6.Text = "";
            fulltoolform.linewidth7.Text = "√";

            if (IsVideoFullScreen)
            {
                // In full screen only the saved value changes. VideoDraw receives no parameters on
                // this path.
                frame.SaveVideoFullScreenLineWith = 7;
            }
            else
            {
                frame.SaveVideoLineWith = 7;
                // The first call passes the argument pair chosen above. The calls after it send
                // the same fixed pairs on every click, all with MAX_PUSH_NUM as the third
                // argument.
                VideoDraw.KoSetParam((int)arg1, (int)arg2, MAX_PUSH_NUM);
                VideoDraw.KoSetParam(25, 3, MAX_PUSH_NUM);
                VideoDraw.KoSetParam(3, 0, MAX_PUSH_NUM);
                VideoDraw.KoSetParam(25, 3, MAX_PUSH_NUM);
                VideoDraw.KoSetParam(24, 3, MAX_PUSH_NUM);
                VideoDraw.KoSetParam(27, 3, MAX_PUSH_NUM);
                VideoDraw.KoSetParam(26, 3, MAX_PUSH_NUM);
                VideoDraw.KoSetParam(28, 3, MAX_PUSH_NUM);
            }

            
        }
    }
}
