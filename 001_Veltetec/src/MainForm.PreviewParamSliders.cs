/*
 * Handles the main form's camera-preview controls: leaving full-screen video, sending slider and
 * checkbox values for gain, brightness, contrast, saturation, white balance, focus, exposure and
 * the LED to the selected camera, applying the colour-curve effect, choosing snapshot regions,
 * reading Wi-Fi start-up settings from the product ini file, fitting an image into an area and
 * enabling the toolbars. Nearly every handler starts from frame.SelectedCam and returns when it is
 * null. Most slider handlers ignore changes while the left mouse button is held, and their MouseUp
 * partners call them again on release, so a drag applies only its final value. Where code writes a
 * control that has its own change handler, it detaches that handler first and reattaches it
 * afterwards, so the write cannot re-enter the handler. The LED setting goes out as a UDP message
 * for wireless cameras and through the camera's LedValue for other cameras.
 */
#define _AForeMulti3

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Veltetec.oTool;
using Veltetec.oComponent;
using System.IO;
using Microsoft.Win32;
using AxKoDrawLib;
using System.Net;
using System.Net.Sockets;

using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using System.Net.NetworkInformation;


using ThoughtWorks.QRCode.Codec;

using OpenCvSharp;

using Encoder = System.Drawing.Imaging.Encoder;


using System.Management;

using System.Runtime.Serialization.Formatters.Binary;
using NPOI.SS.UserModel;
using System.Net.Http;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Leaves full-screen video for the selected camera. It shows the main form, hides the
        /// full-screen form and returns the camera panel to spEx3.Panel1. It then reapplies the
        /// zoom mode chosen on the lower toolbar, detaches the full-screen context menu and, in
        /// Booth preview, rebuilds the full-screen toolbar form. Nothing happens when no camera is
        /// selected. Exceptions are caught and dropped, so a failure part way through leaves the
        /// later steps unrun.
        /// </summary>
        private void HotExitFullScreen()
        {
            try
            {
             

                CamUi currCam = frame.SelectedCam;

                if (currCam == null) { return; }

                this.IsVideoFullScreen = false;

                ((Control)this).Visible = true;
                if (frame.SelectedCam != null) { if (frame.StartMode == StartMode.Booth) { } }


                fullscreenform.Visible = false;

                #region 父窗口还原
                // Moves frame.openCams back under spEx3.Panel1, so the focus and size changes
                // below act on the view in its main-window parent.
                this.frame.openCams.Parent = spEx3.Panel1;
                #endregion

                SetFocus(currCam.HwndVideo);//设置双击焦点到视频窗口

                //还原预览屏幕窗口的大小属性
                currCam.ScreenMode = ScreenMode.Normal;
                // Assigning WndMode its own value runs its setter again, now under
                // ScreenMode.Normal. The toolbar choice below may then replace it.
                currCam.WndMode = currCam.WndMode;

                if (this.fulltoolform != null)
                {
                    if (!this.fulltoolform.IsDisposed)
                    {
                        this.fulltoolform.Visible = true;
                    }
                }

                // Bt0, Bt1 and Bt2 of the ChangeScreen group map to Actual, FitWidthScale and
                // FitSize. If none is selected, the camera keeps the WndMode reapplied above.
                if (this.theLowerToolbar.ChangeScreen.Bt0.Selected == true)
                {
                    currCam.ScreenMode = ScreenMode.Normal;
                    currCam.WndMode = ZoomMode.Actual;
                    //大屏模式
                    currCam.CursorFunction = CursorFunction.Arrow;
                    // Arrow is assigned just before, so this Hand assignment is always a change of
                    // value.
                    currCam.CursorFunction = CursorFunction.Hand;
                }
                else if (this.theLowerToolbar.ChangeScreen.Bt1.Selected == true)
                {
                    currCam.ScreenMode = ScreenMode.Normal;
                    currCam.WndMode = ZoomMode.FitWidthScale;
                    //大屏模式
                    currCam.CursorFunction = CursorFunction.Arrow;
                    currCam.CursorFunction = CursorFunction.Hand;

                }
                else if (this.theLowerToolbar.ChangeScreen.Bt2.Selected == true)
                {
                    currCam.ScreenMode = ScreenMode.Normal;
                    currCam.WndMode = ZoomMode.FitSize;
                    //大屏模式
                    currCam.CursorFunction = CursorFunction.Hand;
                }
                // Keeps the compact combo box on the same index as the ChangeScreen button group.
                theLowerToolbar.tsComboBox_changeScreen.SelectedIndex = this.theLowerToolbar.ChangeScreen.SelectedIndex;


                //窗口摄像头 右键菜单隐藏
                this.frame.openCams.ContextMenuStrip = null;
                // Each -= removes one earlier subscription of a full-screen menu handler. With the
                // context menu cleared above, these items stay inert until they are attached
                // again.
                this.mnRightFullScreenFitWidthScale.Click -= new EventHandler(this.mnRightFullScreenFitWidthScale_Click);
                this.mnRightFullScreenActual.Click -= new EventHandler(this.mnRightFullScreenActual_Click);
                this.mnRightFullScreenFitSizeScale.Click -= new EventHandler(this.mnRightFullScreenFitSizeScale_Click);
                this.mnRightFullScreenQuit.Click -= new EventHandler(this.mnRightFullScreenQuit_Click);

                VideoDrawinit();

                //全屏退出时，要重新显示出全屏工具条 工具最小化模式下
                if (frame.AppMode == AppMode.Preview && this.frame.StartMode == StartMode.Booth)
                {
                    if (fulltoolform != null)
                    {
                        if (!fulltoolform.IsDisposed)
                        {
                            // Closing a form shown with Show disposes it, so the IsDisposed check
                            // below then builds a new FullToolForm. FullToolFormInit runs before
                            // Show, so the form is set up when it appears.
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
            catch (Exception Err)
            {
            }
        }
        #region 预览设置

        /// <summary>
        /// Gain and backlight compensation are written on every value change, with no left-button
        /// check, unlike the sliders below.
        /// </summary>
        private void TeGain_ValueChaned(object sender, EventArgs e)//增益
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            currCam.Gain.Val = ((TrackEditBarEx)sender).Value;

        }


        private void TeBacklightComp_ValueChaned(object sender, EventArgs e)//背光补偿
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            currCam.BacklightCompensation.Val = ((TrackEditBarEx)sender).Value;
        }



        private void CbPowerline_SelectedIndexChanged(object sender, EventArgs e)//小工具窗口下频率选择改变
        {
        }


        /// <summary>
        /// Runs the value handler once the mouse is released, because that handler ignores changes
        /// while the left button is down. Together they apply only the value where a drag ends.
        /// </summary>
        private void TeBrightness_MouseUp(object sender, MouseEventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            TrackEditBarEx teBrightness = sender as TrackEditBarEx;
            TeBrightness_ValueChaned(teBrightness, null);
        }


        private void TeBrightness_ValueChaned(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            // Control.MouseButtons reports the buttons held right now. During a left-button drag
            // the change is skipped, and TeBrightness_MouseUp applies it on release.
            if (MouseButtons != MouseButtons.Left)
            {
                currCam.Brightness.Val = ((TrackEditBarEx)sender).Value;

                // Shows whatever Brightness.Val holds after the write. The handler is detached so
                // that setting Value cannot call this method again.
                this.videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                this.videoParam.TeBrightness.Value = currCam.Brightness.Val;
                this.videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);


            }
        }


        /// <summary>
        /// Same release-then-apply pairing as the brightness slider, here for contrast.
        /// </summary>
        private void TeContrast_MouseUp(object sender, MouseEventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            TrackEditBarEx teContrast = sender as TrackEditBarEx;
            TeContrast_ValueChaned(teContrast, null);
        }


        private void TeContrast_ValueChaned(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            if (MouseButtons != MouseButtons.Left)
            {
                currCam.Contrast.Val = ((TrackEditBarEx)sender).Value;


                // Shows Contrast.Val as the camera property holds it after the write. Detaching
                // the handler keeps the assignment from re-entering here.
                this.videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                this.videoParam.TeContrast.Value = currCam.Contrast.Val;
                this.videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
            }
        }



        /// <summary>
        /// Same release-then-apply pairing, here for saturation.
        /// </summary>
        private void TeSaturation_MouseUp(object sender, MouseEventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            TrackEditBarEx teSaturation = sender as TrackEditBarEx;
            TeSaturation_ValueChaned(teSaturation, null);
        }


        private void TeSaturation_ValueChaned(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            if (MouseButtons != MouseButtons.Left)
            {
                currCam.Saturation.Val = ((TrackEditBarEx)sender).Value;


                // Shows Saturation.Val after the write, with the handler detached for the same
                // reason as brightness and contrast.
                this.videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                this.videoParam.TeSaturation.Value = currCam.Saturation.Val;
                this.videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
            }
        }


        /// <summary>
        /// When checked, sets WhiteBalance.Flag to 1 and locks the slider. When unchecked, sets
        /// Flag to 2, sends the slider's current value to the camera and unlocks the slider.
        /// </summary>
        private void CkWb_CheckedChanged(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            VideoParam videoParam = frame.VideoParam;
            CheckBox ckWb = sender as CheckBox;
            ckWb.Refresh();

            currCam.WhiteBalance.Flag = ckWb.Checked ? 1 : 2;


            if (ckWb.Checked)
            {
                videoParam.TeWb.TrackValueChaned -= new EventHandler(TeWb_ValueChaned);
                // While the box is checked, the slider displays DefalutVal. It is written with its
                // handler detached, so the display update does not send a white-balance value.
                videoParam.TeWb.Value = currCam.WhiteBalance.DefalutVal;
                videoParam.TeWb.TrackValueChaned += new EventHandler(TeWb_ValueChaned);
            }
            else
            {
                // Unchecking sends the value the slider shows. After a checked period, that value
                // is DefalutVal.
                currCam.WhiteBalance.Val = videoParam.TeWb.Value;
            }
            videoParam.TeWb.Enabled = !ckWb.Checked;
        }


        /// <summary>
        /// Applies the focus slider's final value after a drag, through Teautoaf_ValueChaned.
        /// </summary>
        private void Teautoaf_MouseUp(object sender, MouseEventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            TrackEditBarEx teWb = sender as TrackEditBarEx;
            Teautoaf_ValueChaned(teWb, null);
        }
        public void Teautoaf_ValueChaned(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            if (MouseButtons != MouseButtons.Left)
            {
                // Moving the focus slider forces Focus.Flag to 2 before the value is written. This
                // is the same flag Ckautoaf_CheckedChanged sets when unchecked.
                if (currCam.Focus.Flag != 2) { currCam.Focus.Flag = 2; }
                currCam.Focus.Val = ((TrackEditBarEx)sender).Value;
            }
        }


        /// <summary>
        /// Applies the white-balance slider's final value after a drag.
        /// </summary>
        private void TeWb_MouseUp(object sender, MouseEventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            TrackEditBarEx teWb = sender as TrackEditBarEx;
            TeWb_ValueChaned(teWb, null);
        }
        public void TeWb_ValueChaned(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            if (MouseButtons != MouseButtons.Left)
            {
                currCam.WhiteBalance.Val = ((TrackEditBarEx)sender).Value;
            }
        }


        /// <summary>
        /// Wireless cameras read the box state from videoParam.Ckautoaf, other cameras from the
        /// sender. In both cases, checked means Focus.Flag 1 with the slider disabled, and
        /// unchecked means Flag 2 with the slider enabled. The slider is then loaded from Focus.Val
        /// with its handler detached, so no focus value is sent back.
        /// </summary>
        private void Ckautoaf_CheckedChanged(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            VideoParam videoParam = frame.VideoParam;           
            CheckBox ckFocus = sender as CheckBox;
            videoParam.Ckautoaf.Refresh();

            if (currCam.IsDevice("wireless", "cam"))
            {
                if (videoParam.Ckautoaf.Checked)
                {
                    videoParam.Teautoaf.Enabled = false;
                    currCam.Focus.Flag = 1;
                }
                else
                {
                    videoParam.Teautoaf.Enabled = true;
                    currCam.Focus.Flag = 2;//手动
                }
                videoParam.Teautoaf.TrackValueChaned -= new EventHandler(Teautoaf_ValueChaned);
                videoParam.Teautoaf.Value = currCam.Focus.Val;
                videoParam.Teautoaf.TrackValueChaned += new EventHandler(Teautoaf_ValueChaned);
            }
            else
            {
                currCam.Focus.Flag = ckFocus.Checked ? 1 : 2;
                videoParam.Teautoaf.TrackValueChaned -= new EventHandler(Teautoaf_ValueChaned);
                videoParam.Teautoaf.Value = currCam.Focus.Val;
                videoParam.Teautoaf.TrackValueChaned += new EventHandler(Teautoaf_ValueChaned);
                videoParam.Teautoaf.Enabled = !ckFocus.Checked;
            }
           


        }


        /// <summary>
        /// Only the flag and the slider's enabled state change here; the exposure slider's value is
        /// neither read nor written.
        /// </summary>
        private void CkExposure_CheckedChanged(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            VideoParam videoParam = frame.VideoParam;
            CheckBox ckExposure = sender as CheckBox;

            currCam.Exposure.Flag = ckExposure.Checked ? 1 : 2;
            videoParam.TeExposure.Enabled = !ckExposure.Checked;
        }

        /// <summary>
        /// Applies the LED slider's final value after a drag. BtLedAdd_Click and BtLedLoss_Click
        /// also use this path.
        /// </summary>
        private void TeLed_MouseUp(object sender, MouseEventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }

            TrackEditBarEx teLed = sender as TrackEditBarEx;
            TeLed_ValueChaned(teLed, null);
        }
        private void TeLed_ValueChaned(object sender, EventArgs e)
        {
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            // Skips changes during a left-button drag; the MouseUp handler and the LED buttons
            // call back in afterwards.
            if (MouseButtons == MouseButtons.Left) { return; }

            // Wireless cameras get the LED setting as an ASCII UDP datagram sent to
            // ConnectedWifi_Ip on port 8196. For example, slider value 5 sends the text led,5.
            // IPAddress.Parse throws FormatException when that string is not an address.
            if (currCam.IsDevice("wireless", "cam"))
            {
                #region 无线摄像头Led灯颜色设置
                UdpClient client = new UdpClient();
                IPAddress address = IPAddress.Parse(ConnectedWifi_Ip);
                IPEndPoint iepIPCam = new IPEndPoint(address, 8196);


                // A slider value of 0 unchecks CkLed and sends the fixed message led,9 rather than
                // led,0. CkLed is written with its handler detached, so CkLed_CheckedChanged does
                // not send a second message.
                if ((this.videoParam.TeLed.Value == 0))
                {
                    this.videoParam.CkLed.CheckedChanged -= new EventHandler(this.CkLed_CheckedChanged);
                    this.videoParam.CkLed.Checked = false;
                    this.videoParam.CkLed.CheckedChanged += new EventHandler(this.CkLed_CheckedChanged);
                    string strMessage = "led,9";
                    Byte[] senddata = Encoding.ASCII.GetBytes(strMessage);
                    client.Send(senddata, senddata.Length, iepIPCam);
                }
                else
                {
                    this.videoParam.CkLed.CheckedChanged -= new EventHandler(this.CkLed_CheckedChanged);
                    this.videoParam.CkLed.Checked = true;
                    this.videoParam.CkLed.CheckedChanged += new EventHandler(this.CkLed_CheckedChanged);
                    string strMessage = "led," + Convert.ToString(this.videoParam.TeLed.Value);
                    Byte[] senddata = Encoding.ASCII.GetBytes(strMessage);
                    client.Send(senddata, senddata.Length, iepIPCam);
                }
                // Mirrors the slider value into the lower toolbar's LED text box.
                theLowerToolbar.LedUser1.Ledtxt.Text = Convert.ToString(this.videoParam.TeLed.Value); 
                #endregion
            }
            else
            {
                #region 实物摄像头Led灯颜色设置
                // For other cameras the bottom of the range is LedValue.Min rather than 0. CkLed
                // tracks whether the slider is above it, and the value then goes to LedValue.Val.
                if (this.videoParam.TeLed.Value == currCam.LedValue.Min)
                {
                    this.videoParam.CkLed.CheckedChanged -= new EventHandler(this.CkLed_CheckedChanged);
                    this.videoParam.CkLed.Checked = false;
                    this.videoParam.CkLed.CheckedChanged += new EventHandler(this.CkLed_CheckedChanged);
                }
                else
                {
                    this.videoParam.CkLed.CheckedChanged -= new EventHandler(this.CkLed_CheckedChanged);
                    this.videoParam.CkLed.Checked = true;
                    this.videoParam.CkLed.CheckedChanged += new EventHandler(this.CkLed_CheckedChanged);
                }

                currCam.LedValue.Val = this.videoParam.TeLed.Value;
                theLowerToolbar.LedUser1.Ledtxt.Text =  Convert.ToString(this.videoParam.TeLed.Value);
                #endregion
            }




        }


        /// <summary>
        /// Turning CkLed on for a wireless camera moves the slider to Max and reuses the MouseUp
        /// path. TeLed_ValueChaned reads videoParam.TeLed itself, so the Handle passed as sender is
        /// not used.
        /// </summary>
        private void CkLed_CheckedChanged(object sender, EventArgs e)
        {

            if (frame.SelectedCam == null) { return; }



            videoParam.CkLed.Refresh();
            if (frame.SelectedCam.IsDevice("wireless", "cam"))
            {
                if (videoParam.CkLed.Checked)
                {
                    #region 无线摄像头Led灯打开
                    this.videoParam.TeLed.Value = this.videoParam.TeLed.Max;
                    this.TeLed_MouseUp(this.videoParam.TeLed.Handle, null);
                    #endregion
                }
                else
                {
                    #region 无线摄像头Led灯关闭
                    // Rewrites the already unchecked box with its handler detached, then sends the
                    // same led,9 message the slider sends at 0.
                    videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
                    this.videoParam.CkLed.Checked = false;
                    videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);

                    UdpClient client = new UdpClient();
                    IPAddress address = IPAddress.Parse(ConnectedWifi_Ip);
                    IPEndPoint iepIPCam = new IPEndPoint(address, 8196);
                    string strMessage = "led,9";
                    Byte[] senddata = Encoding.ASCII.GetBytes(strMessage);
                    client.Send(senddata, senddata.Length, iepIPCam);
                    #endregion
                }
            }
            else
            {
                // Non-wireless cameras react only in Scan start mode; in other modes LedValue
                // stays unchanged.
                if (frame.StartMode == StartMode.Scan)
                {

                    if (videoParam.CkLed.Checked)
                    {
                        // Checking puts a stored LED level above Min back on the slider. If there
                        // is none, it raises LedValue to Max without moving the slider. Unchecking
                        // drops LedValue to Min.
                        if (frame.SelectedCam.LedValue.Val > frame.SelectedCam.LedValue.Min)
                        {
                            this.videoParam.TeLed.Value = frame.SelectedCam.LedValue.Val;
                        }
                        else
                        {
                            frame.SelectedCam.LedValue.Val = frame.SelectedCam.LedValue.Max;
                        }
                    }
                    else
                    {
                        frame.SelectedCam.LedValue.Val = frame.SelectedCam.LedValue.Min;
                    }
                }
            }


        }


        /// <summary>
        /// Without a camera the box is forced back to unchecked. Checked moves the curve slider to
        /// 15, which TzColorCurves_ValueChaned maps to white input 216. Unchecked applies the curve
        /// with white input 255 and resets the slider to 0 with its handler detached; 0 also maps
        /// to 255.
        /// </summary>
        private void CktextCorler_CheckedChanged(object sender, EventArgs e)
        {

            if (frame.SelectedCam == null)
            {
               this.videoParam.CktextCorler.Checked = false;
                return;
            }
            else
            {
                //文字模式
                if (this.videoParam.CktextCorler.Checked)
                {
                    videoParam.TzColorCurves.Value = 15;
                }

                //高清模式
                else if (!this.videoParam.CktextCorler.Checked)
                {

                    ColorCurves(0, 0, 255, 255, 0, 7, 0x01, false, EffectApplyType.EffectApplyType_Preview);

                    videoParam.TzColorCurves.TrackValueChaned -= new EventHandler(TzColorCurves_ValueChaned);
                    videoParam.TzColorCurves.Value = 0;
                    videoParam.TzColorCurves.TrackValueChaned += new EventHandler(TzColorCurves_ValueChaned);
                }
            }
        }

        /// <summary>
        /// Has no camera check of its own; ColorCurves returns when no camera is selected.
        /// </summary>
        private void TzColorCurves_MouseUp(object sender, MouseEventArgs e)
        {
            TrackEditBarEx TzColorCurves = sender as TrackEditBarEx;
            TzColorCurves_ValueChaned(TzColorCurves, null);
        }

        /// <summary>
        /// 颜色曲线
        /// </summary>
        private void TzColorCurves_ValueChaned(object sender, EventArgs e)
        {

            // The bare block that follows runs only when the left button is up.
            if (MouseButtons == MouseButtons.Left) { return; }
            {
                // Clearing run makes KoWnd_OnCalcResult ignore calculation results until run is
                // set again, so those results do not move the slider the user is setting.
                run = false;
                double x = 0;
                // Maps slider 0..100 to white input 255..0. Value 15 gives 2.55 × 15 = 38.25, then
                // 255 − 38.25 = 216.75, cast to byte 216. Value 0 gives 255 and value 100 gives 0.
                x = 2.55 * this.videoParam.TzColorCurves.Value;
                x = 255 - x;


                ColorCurves(0, 0, (byte)x, 255, 0, 7, 0x01, false, EffectApplyType.EffectApplyType_Preview);

            }
        }
        /// <summary>
        /// 颜色曲线
        /// 对像素点的颜色颜色进行调节
        /// </summary>
        private void ColorCurves(byte inBlack, byte outBlack, byte inWhite, byte outWhite, byte nWhitePrecent, byte channel, byte nFlag, bool bCalcAllFrame, EffectApplyType at)
        {
            // Copies the arguments into unmanaged memory and passes that address to KoApplyEffect
            // with effect code 15. The target is the preview camera window, or in Doc mode the
            // selected document window. The structure is then read back. The wait cursor shows for
            // the whole call, and the saved cursor is restored at the end.
            CamUi currCam = frame.SelectedCam;
            if (currCam == null) { return; }
            Cursor c = Cursor;
            Cursor = Cursors.WaitCursor;

            Effect_ColorCurvesArgInfo arg_in = new Effect_ColorCurvesArgInfo();
            arg_in.nInputB = inBlack;
            arg_in.nOutputB = outBlack;
            arg_in.nInputW = inWhite;
            arg_in.nOutputW = outWhite;
            arg_in.nWhitePrecent = nWhitePrecent;
            arg_in.nFlag = nFlag;
            arg_in.bCalcEveryFrameInPreMode = bCalcAllFrame;
            arg_in.nChannel = channel;
            // The block is sized from Marshal.SizeOf of the argument object and released by
            // FreeHGlobal at the end of the method.
            IntPtr ip_in = Marshal.AllocHGlobal(Marshal.SizeOf(arg_in));
            Marshal.StructureToPtr(arg_in, ip_in, false);
            // 执行滤镜特效   
            if (frame.AppMode == AppMode.Preview)
            {
                currCam.KoWnd.KoApplyEffect(15, (int)ip_in, 0, (int)at);
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                this.wnds.KoWindows[this.wnds.SelectedWindowIndex].KoApplyEffect(15, (int)ip_in, 0, (int)at);
            }
            // 取函数返回值，从结构体里取
            Marshal.PtrToStructure(ip_in, arg_in);
            // Only Doc mode feeds the result into the slider here, inverting the mapping above.
            // For example, nCalcValue 216 gives 216 / 2.55 ≈ 84.7, then 100 − 84.7 = 15.3,
            // truncated to 15.
            if (frame.AppMode == AppMode.Doc)
            {
                // nCalcValue is formatted as text and parsed back to an int before the arithmetic.
                StringBuilder s = new StringBuilder();
                s.AppendFormat("{0}", arg_in.nCalcValue);
                int y;
                var ss = s.ToString();
                y = int.Parse(ss);
                y = (int)(100 - (y / 2.55));
                this.videoParam.TzColorCurves.Value = y;
                s.Remove(0, s.Length);
            }

            Marshal.FreeHGlobal(ip_in);
            Cursor = c;
        }
        /// <summary>
        /// 颜色曲线回调
        /// </summary>
        private void KoWnd_OnCalcResult(object sender, _DKoDrawEvents_OnCalcResultEvent e)
        {
            // Acts only while run is true and only for result type 15, the effect code ColorCurves
            // passes. It uses the same 100 − result / 2.55 mapping, so 255 gives 0. The slider is
            // set with its handler detached, so no new curve is applied.
            if (!run) return;
            if (e.type == 15)
            {
                int y = (int)(100 - (e.result / 2.55));
                videoParam.TzColorCurves.TrackValueChaned -= new EventHandler(TzColorCurves_ValueChaned);
                videoParam.TzColorCurves.Value = y;
                videoParam.TzColorCurves.TrackValueChaned += new EventHandler(TzColorCurves_ValueChaned);
            }
        }


        /// <summary>
        /// Steps the LED slider up by one and wraps from Max back to Min, then applies the value
        /// through TeLed_MouseUp. For example, with Min 0 and Max 10, the value 10 becomes 0.
        /// </summary>
        private void BtLedAdd_Click(object sender, EventArgs e)
        {
            //微调亮度加
            if (this.videoParam.TeLed.Value >= this.videoParam.TeLed.Max)
            {
                this.videoParam.TeLed.Value = this.videoParam.TeLed.Min;
            }
            else
            {
                this.videoParam.TeLed.Value = this.videoParam.TeLed.Value + 1;
            }
            this.TeLed_MouseUp(this.videoParam.TeLed, null);
            theLowerToolbar.LedUser1.Ledtxt.Text = Convert.ToString(this.videoParam.TeLed.Value);
        }
        /// <summary>
        /// Steps down by one and wraps from Min to Max, the mirror of BtLedAdd_Click.
        /// </summary>
        private void BtLedLoss_Click(object sender, EventArgs e)
        {
            //微调亮度减
            if (this.videoParam.TeLed.Value <= this.videoParam.TeLed.Min)
            {
                this.videoParam.TeLed.Value = this.videoParam.TeLed.Max;
            }
            else
            {
                this.videoParam.TeLed.Value = this.videoParam.TeLed.Value - 1;
            }
            this.TeLed_MouseUp(this.videoParam.TeLed, null);
            theLowerToolbar.LedUser1.Ledtxt.Text = Convert.ToString(this.videoParam.TeLed.Value);
        }





        /// <summary>
        /// Toggles the resolution lock. When the lock turns on, the preview resolution list takes
        /// the snapshot list's selected item. When it turns off, MsgFromIni2 is called with 0x40.
        /// </summary>
        private void btRsLock_Click(object sender, EventArgs e)
        {
            frame.IsResLock = !frame.IsResLock;
            if (frame.IsResLock)
            {
                this.videoParam.CbPreviewRes.SelectedItem = this.videoParam.CbSnapRes.SelectedItem;
            }
            else
            {
                MsgFromIni2(0x40);
            }

        }

        #endregion



        /// <summary>
        /// 获取设置保存窗口
        /// </summary>
        private void CkPic0_Click(object sender, EventArgs e)
        {
            // Each click handler builds a new CamUi from the selected camera's DevPtr and sets its
            // SnapShotRegion. CkPic0 picks Full, CkPic1 DCamFull_LeftRight and CkPic2
            // DCamFull_TopBottom.
            if (frame.SelectedCam == null)
            {
                return;
            }
            else
            {
                CamUi currCam = new CamUi(frame.SelectedCam.DevPtr);
                currCam.SnapShotRegion = SnapShotRegion.Full;
            }
        }

        private void CkPic1_Click(object sender, EventArgs e)
        {
            if (frame.SelectedCam == null)
            {
                return;
            }
            else
            {
                CamUi currCam = new CamUi(frame.SelectedCam.DevPtr);
                currCam.SnapShotRegion = SnapShotRegion.DCamFull_LeftRight;
            }
        }

        private void CkPic2_Click(object sender, EventArgs e)
        {
            if (frame.SelectedCam == null)
            {
                return;
            }
            else
            {
                CamUi currCam = new CamUi(frame.SelectedCam.DevPtr);
                currCam.SnapShotRegion = SnapShotRegion.DCamFull_TopBottom;
            }
        }


        /// <summary>
        /// The checkbox versions pick the split region while checked and go back to Full when
        /// unchecked, so unchecking either box replaces whichever split was set.
        /// </summary>
        private void ckPic1_CheckedChanged(object sender, EventArgs e)
        {

            if (frame.SelectedCam == null)
            {
                return;
            }
            else
            {
                CamUi currCam = new CamUi(frame.SelectedCam.DevPtr);
                CheckBox ck = (CheckBox)sender;
                if (ck.Checked)
                {
                    currCam.SnapShotRegion = SnapShotRegion.DCamFull_LeftRight;
                }
                else
                {
                    currCam.SnapShotRegion = SnapShotRegion.Full;
                }
            }
        }

        private void ckPic2_CheckedChanged(object sender, EventArgs e)
        {

            if (frame.SelectedCam == null)
            {
                return;
            }
            else
            {
                CamUi currCam = new CamUi(frame.SelectedCam.DevPtr);
                CheckBox ck = (CheckBox)sender;
                if (ck.Checked)
                {
                    currCam.SnapShotRegion = SnapShotRegion.DCamFull_TopBottom;
                }
                else
                {
                    currCam.SnapShotRegion = SnapShotRegion.Full;
                }
            }
        }


        #region 判断是否连接到Camera的AP热点
        /// <summary>
        /// Runs the Wi-Fi start-up checks from the AdsetForm section of the product ini file under
        /// SettingIniFilePath\setting\app. KeMuForm opens modally, only once, when IsRunKeMu reads
        /// true in any letter case. After that, nothing more happens if a camera is already
        /// selected. Otherwise WifiMode decides the next step. Mode 0 sets IsTrySelsetDev and
        /// checks the wireless-camera box. Mode 1 on the first pass creates an empty
        /// IsSoftRunOK.bin marker. Any other value, or mode 1 on a later pass, clears
        /// IsTrySelsetDev.
        /// </summary>
        private void IsWifiRunning()
        {
            try
            {
                // Uses frame.WifiMode as it stands before this call rereads it from the ini file
                // below.
                if (this.frame.WifiMode == "1")
                    theLowerToolbar.BtGroupTeaching.Enabled = true;
                else
                    theLowerToolbar.BtGroupTeaching.Enabled = false;


                string IsRunKeMu =
               oLang.oReadStringFromIni("AdsetForm", "IsRunKeMu",
               AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                if (IsRunKeMu.ToLower() == "true" && IsfirstRunKemu == true)
                {
                    IsfirstRunKemu = false;
                    KeMuform = new KeMuForm();
                    KeMuFormInit();

                    //用ShowDialog()来确保KeMuform显示在主窗体循环中
                    KeMuform.ShowDialog();
                }
                if (frame.SelectedCam != null) return;


                string IsWifi =
                   oLang.oReadStringFromIni("AdsetForm", "IsWiFi",
                   AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");


                // The chained assignment stores the ini value in frame.WifiMode as well as in the
                // local.
                string WifiMode
                   = frame.WifiMode = oLang.oReadStringFromIni("AdsetForm", "WifiMode",
                   AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                // Likewise stores the SSID read from the ini file in frame.WifiAPcAutoConSSID.
                string SSidName = frame.WifiAPcAutoConSSID =
                   oLang.oReadStringFromIni("AdsetForm", "WifiSSID",
                   AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");


                if (WifiMode == "0")
                {
                    frame.IsTrySelsetDev = true;
                    //无线模式先停掉AP热点阻塞，然后选择无线摄像头
                    this.videoParam.CkWirlessCam.Checked = true;

                }
                else if (WifiMode == "1" && IsFirstRunAPC)
                {
                    IsFirstRunAPC = false;
                    // File.Create makes the file or truncates it to zero length, and Close
                    // releases the handle at once, so only the file's presence matters.
                    System.IO.File.Create(AppSetZentatoId.Variables.SettingIniFilePath + "\\IsSoftRunOK.bin").Close();
                }
                else
                {
                    frame.IsTrySelsetDev = false;
                }


                // If still no camera is selected, any mode other than 1 leaves an empty
                // OpenErr.bin. Mode 2 also calls MsgFromIni2 with 1.
                if (frame.SelectedCam == null)
                {

                    if (frame.WifiMode != "1")
                    {
                        System.IO.File.Create(AppSetZentatoId.Variables.SettingIniFilePath + "\\OpenErr.bin").Close();

                    }



                    if (frame.WifiMode == "2")
                        MsgFromIni2(1);
                }


            }
            catch (Exception Err)
            {
            }
        }

        #endregion

        /// <summary>
        /// 按源图像宽高比例，计算在目标区域内居中适应的显示矩形
        /// </summary>
        private Rectangle RetureFitsizeTo(Rectangle sdst, Rectangle scr, int sWidth, int sHeight)
        {
            // Only scr's location and size are used, and the incoming sdst is overwritten. The
            // area starts at 0,0, so the returned rectangle is relative to the area, not to
            // scr.Location.
            sdst.Location = scr.Location;
            sdst.Size = scr.Size;

            Rectangle area = new Rectangle(0, 0, sdst.Size.Width, sdst.Size.Height);

            int areaLeft = area.Left;
            int areaTop = area.Top;
            int areaWidth = area.Right - area.Left;
            int areaHeight = area.Bottom - area.Top;

            // The source is matched by cross-multiplying against 4:3, 3:4, 16:9, 9:16, 5:4 and
            // 4:5, in that order. Any other shape is treated as 4:3, and scaling then uses that
            // ratio, not the exact source dimensions.
            int ratioW = 0;
            int ratioH = 0;
            int fitWidth = 0;
            int fitHeight = 0;

            //判断源图像宽高比例
            if (sWidth * 3 == sHeight * 4)
            {
                ratioW = 4;
                ratioH = 3;
            }
            else if (sWidth * 4 == sHeight * 3)
            {
                ratioW = 3;
                ratioH = 4;
            }
            else if (sWidth * 9 == sHeight * 16)
            {
                ratioW = 16;
                ratioH = 9;
            }
            else if (sWidth * 16 == sHeight * 9)
            {
                ratioW = 9;
                ratioH = 16;
            }
            else if (sWidth * 4 == sHeight * 5)
            {
                ratioW = 5;
                ratioH = 4;
            }
            else if (sWidth * 5 == sHeight * 4)
            {
                ratioW = 4;
                ratioH = 5;
            }
            else
            {
                ratioW = 4;
                ratioH = 3;
            }

            // A source that fits keeps its own size. One larger in both directions is fitted to
            // the width and, if that is too tall, to the height. One larger in only one direction
            // is fitted to that side, and integer division truncates. Example: 1920×1080 in
            // 800×600 matches 16:9, and 800 × 9 / 16 = 450, so the result is (0, 75, 800, 450).
            if (sWidth <= areaWidth && sHeight <= areaHeight)
            {
                fitWidth = sWidth;
                fitHeight = sHeight;
            }
            else if (sWidth >= areaWidth && sHeight >= areaHeight)
            {
                fitWidth = areaWidth;
                fitHeight = areaWidth * ratioH / ratioW;
                if (fitHeight > areaHeight)
                {
                    fitHeight = areaHeight;
                    fitWidth = fitHeight * ratioW / ratioH;
                }
            }
            else if (sWidth >= areaWidth && sHeight <= areaHeight)
            {
                fitWidth = areaWidth;
                fitHeight = areaWidth * ratioH / ratioW;
            }
            else if (sWidth <= areaWidth && sHeight >= areaHeight)
            {
                fitHeight = areaHeight;
                fitWidth = fitHeight * ratioW / ratioH;
            }

            //居中
            int left = areaLeft + (areaWidth - fitWidth) / 2;
            // Centres the image by splitting the spare space in half. For example, 640×480 in
            // 800×600 stays unscaled at left 80 and top 60.
            int top = areaTop + (areaHeight - fitHeight) / 2;

            return new Rectangle(left, top, fitWidth, fitHeight);
        }

        /// <summary>
        /// Reading this property always yields FitSize.
        /// </summary>
        public ZoomMode IPCamWndMode
        {
            get { return ZoomMode.FitSize; }
            set
            {
                if (value == ZoomMode.FitSize)
                {
                }
            }
        }



        /// <summary>
        /// Enables or disables the toolbar and navigation buttons together. The teacher camera,
        /// the video screen tab and the push and pull buttons are also hidden while disabled, the first two
        /// with their row (the video page's upper panel, which Shown collapses).
        /// </summary>
        private void Open_DispEnabled(bool b_Enabled)
        {
            // fpltoptools and tabVideoScreen are assigned more than once below, always with the
            // same b_Enabled value, so the order of these lines does not change the outcome.
            this.btReCamera.Enabled = this.fpltoptools.Enabled = b_Enabled;

            this.btSetting.Enabled = b_Enabled;

            this.btDianPingNew.Enabled = b_Enabled;

            this.btFileManageForm.Enabled = b_Enabled;

            this.btMsg_Ask.Enabled = b_Enabled;

            this.btRighTop_tList.Enabled = b_Enabled;

            this.btPush.Enabled = b_Enabled;
            this.btPull.Enabled = b_Enabled;


            this.btCamera.Enabled = tabVideoScreen.Enabled = btSpit9Screen.Enabled = b_Enabled;





            // DoctheLowerToolbar follows the same flag as the other toolbars.
            btTeacherCamera.Enabled = fpltoptools.Enabled = tabVideoScreen.Enabled = DoctheLowerToolbar.Enabled = b_Enabled;

            this.btMeause_t.Enabled = b_Enabled;

            this.btDianPingDraw.Enabled = b_Enabled;
            this.btsystemsetting.Enabled = b_Enabled;
            this.btVideoSetting.Enabled = b_Enabled;
            this.btCameraList.Enabled = b_Enabled;



            // Unlike the Enabled lines, these four controls are also hidden when b_Enabled is
            // false, and tabVideoPage's first panel is collapsed, so they disappear rather than
            // grey out.
            this.btTeacherCamera.Visible = this.tabVideoScreen.Visible = this.btPush.Visible = this.btPull.Visible = b_Enabled;
            tabVideoPage.Panel1Collapsed = !b_Enabled;


        }
    }
}
