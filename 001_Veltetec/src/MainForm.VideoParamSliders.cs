/*
 * Handles the sliders and checkboxes of the video-parameter window and builds the Wi-Fi list
 * window. Every video handler first branches on selectedCam: when it is set, values go to the USB
 * camera by writing a code into Aperture.Val and then reading or writing Pan.Val or Tilt.Val; when
 * it is null, values go over HTTP to the network camera at Pttp_IP_select. The network path keeps
 * a before_ value per slider so repeated events with an unchanged value send nothing. On the USB
 * path, red and blue white-balance drags are debounced through a counter and one background thread
 * per channel. BtVideoParamFrom_Click opens or reuses the window, and WifiListFormInit fills the
 * Wi-Fi list from SaveWificam.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Veltetec.oComponent;
using Veltetec.oTool;
using OpenCvSharp;
using System.Collections.Generic;
using System.Management;
using OpenCvSharp.Extensions;
using Newtonsoft.Json;
using System.Net.NetworkInformation;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        //影像參數
        //VideoParmForm
        private VideoParmForm1 VideoParmform = null;
        //wifioptionform
        private WifiOptionForm wifioptionform = null;
        public WifiListFrom wifiListform = null;
        /// <summary>
        /// Filled by GetVideoParamsAll when manual exposure is restored on the network camera, then
        /// loaded into the TeUVCGain slider.
        /// </summary>
        private byte GAIN;//現在的增益值



        /// <summary>
        /// When this is non-null, every handler below takes the USB branch; when null, the HTTP
        /// branch addressed to Pttp_IP_select.
        /// </summary>
        private oUvc selectedCam;
        /// <summary>
        /// Only element 0 is read here, in GetVideoParamsAll, so the list must hold at least one
        /// entry before the network exposure checkbox is cleared.
        /// </summary>
        private List<IPCam> mTeacherIPCam = new List<IPCam>();//教師端IPCam,有{ 常連結 ,有線,無線,固定IP,變動IP}
        private string Pttp_IP_select = "";                   //目前教師端IPCam使用的IP

        /// <summary>
        /// Network-path caches: each handler returns early when the slider still equals its cached
        /// value and updates the cache after sending.
        /// </summary>
        private int before_TeSHARPNESS_Value;               //Track銳利度,之前的值
        private int before_TeSaturation_Value;              //Track飽和度,之前的值
        private int before_TeContrast_Value;                //Track對比,之前的值
        private int before_TeBrightness_Value;              //Track亮度,之前的值
        private int before_TeExposure_Value;                //Track曝光值,之前的值
        public Thread TeExposure_oThread = null;
        /// <summary>
        /// Both are set only after auto white balance is turned off on the network camera, from the
        /// values read back into the R and B sliders.
        /// </summary>
        private int SaveAutoWbTo_R = 0;                     //記錄上一次IPCam, 自動白平衡結果, Track_R值
        private int SaveAutoWbTo_B = 0;                     //記錄上一次IPCam, 自動白平衡結果, Track_B值
        private int before_TeWBR_value;                     //Track白平衡R值,之前的值
        /// <summary>
        /// Raised on each red slider event; VideoParmform_TeWBR_void compares snapshots of it to
        /// tell when dragging has stopped.
        /// </summary>
        private int videoParam_TeWBR_count = 0;             //RTrack拖拉次數
        public Thread videoParam_TeWBR_oThread = null;      //Track計算
        private int before_TeWBG_Value;                     //Track白平衡G值,之前的值
        private int before_TeWBB_Value;                     //Track白平衡B值,之前的值
        private int videoParam_TeWBB_count = 0;             //RTrack拖拉次數
        public Thread videoParam_TeWBB_oThread = null;      //Track計算


        /// <summary>
        /// Passed as the first argument to GetVideoParamsAll.
        /// </summary>
        private int mServerHandle;                          //教師端IPCam的Handle,有透過微軟Library傳回來的值,有些函數用到

        //Wifi list
        private bool IsFirstRrnWifilisForm = true;          //進出Wifi列表時,第一次由Flash.ini讀取所有IP,之後的進出直接從之前記錄下來的陣列取用
        private string ChoseWifiName;                       //按Wifi列表畫面按使用按紐時,記錄下來的IP
        /// <summary>
        /// Both arrays have 35 slots; WifiListFormInit skips null slots, so only filled entries
        /// show in the list.
        /// </summary>
        public CamUi[] tempWificam = new CamUi[35];         //進出Wifi列表時,只能將取代的值存跟暫存的Array中
        public CamUi[] SaveWificam = new CamUi[35];         //進出Wifi列表時,第一次由Flash.ini讀取所有IP,之後的進出直接從此Array中取用;


        //直版新影像IPCam
        //影像參數
        private byte isAec = 0;
        private byte isAwb = 0;
        private byte BRIGHTNESS=0;
        private byte CONTRAST=0;
        private byte SHARPNESS=0;
        private byte SATURATION=0;
        private ushort wbR = 0;
        private ushort wbG = 0;
        private ushort wbB = 0;
        private uint expValue = 0;
        private uint wExpTimeMax = 0;
        //直版最新影像改成另一個映像型態

        #region 影像參數 //http://msdn.microsoft.com/en-us/library/system.management.managementobject_members.aspx
        #region 韌性, 曝光, 白平衡
        private void VideoParmform_TeSHARPNESS_TrackValueChaned(object sender, EventArgs e)
        {
            // Waits before reading the slider, so the value sent is the one present after the
            // pause.
            Delay(100);

            oComponent.TrackEditBarEx sh = sender as oComponent.TrackEditBarEx;

            if (selectedCam != null)
            {
                // Skips the device write when the camera already reports the slider's value.
                if (selectedCam.Sharpness.Val == (sender as oComponent.TrackEditBarEx).Value) return;

                selectedCam.Sharpness.Val = sh.Value;
            }
            else
            {
                if (before_TeSHARPNESS_Value == sh.Value) return;

                // The (byte) cast keeps only the low 8 bits, so a slider value of 300 would be
                // sent as 44; values 0–255 pass through unchanged.
                bool ok = HttpSetVideoParameter(this.Pttp_IP_select, MainForm.Adjvideoparameter.Acutance, (byte)sh.Value);
                // One retry on failure; the cache below is updated whatever the second attempt
                // returns.
                if (!ok)
                    ok = HttpSetVideoParameter(this.Pttp_IP_select, MainForm.Adjvideoparameter.Acutance, (byte)sh.Value);

                before_TeSHARPNESS_Value = sh.Value;
            }
        }
        private void VideoParmform_TeSaturation_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(100);

            oComponent.TrackEditBarEx sa = sender as oComponent.TrackEditBarEx;
            if (selectedCam != null)
            {
                // Same pattern as sharpness: compare with the device value on USB, with the cached
                // value on the network camera.
                if (selectedCam.Saturation.Val == (sender as oComponent.TrackEditBarEx).Value) return;

                selectedCam.Saturation.Val = sa.Value;
            }
            else
            {
                if (before_TeSaturation_Value == sa.Value) return;

                bool ok = HttpSetVideoParameter(this.Pttp_IP_select, MainForm.Adjvideoparameter.Saturation, (byte)sa.Value);
                if (!ok)
                    ok = HttpSetVideoParameter(this.Pttp_IP_select, MainForm.Adjvideoparameter.Saturation, (byte)sa.Value);

                before_TeSaturation_Value = sa.Value;
            }
        }
        private void VideoParmform_TeContrast_TrackValueChaned(object sender, EventArgs e)
        {
            oComponent.TrackEditBarEx co = sender as oComponent.TrackEditBarEx;

            Delay(100);

            if (selectedCam != null)
            {
                // Skips the write when the USB camera's contrast already equals the slider.
                if (selectedCam.Contrast.Val == (sender as oComponent.TrackEditBarEx).Value) return;

                selectedCam.Contrast.Val = co.Value; 
            }
            else
            {
                if (before_TeContrast_Value == co.Value) return;
                //新影像
                bool ok = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Contrast, (byte)co.Value);
                if (!ok)
                    ok = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Contrast, (byte)co.Value);
                before_TeContrast_Value = co.Value;
            }
        }
        private void VideoParmform_TeBrightness_TrackValueChaned(object sender, EventArgs e)
        {
            oComponent.TrackEditBarEx b = sender as oComponent.TrackEditBarEx;
            Delay(100);
            if (selectedCam != null)
            {
                // On the USB path this slider drives the camera's Gain property, not a brightness
                // property.
                if (selectedCam.Gain.Val == (sender as oComponent.TrackEditBarEx).Value) return;

                selectedCam.Gain.Val = b.Value;
            }
            else
            {
                if (before_TeBrightness_Value == b.Value) return;

                // Network path sends the value as the Brightness parameter, retried once on
                // failure.
                bool ok = HttpSetVideoParameter(this.Pttp_IP_select, MainForm.Adjvideoparameter.Brightness, (byte)b.Value);
                if (!ok)
                    ok = HttpSetVideoParameter(this.Pttp_IP_select, MainForm.Adjvideoparameter.Brightness, (byte)b.Value);

                before_TeBrightness_Value = b.Value;
            }
        }
        /// <summary>
        /// Acts only on the USB path; with a null selectedCam nothing happens.
        /// </summary>
        private void VideoParmform_TeUVCGain_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(10);

            oComponent.TrackEditBarEx gain = sender as oComponent.TrackEditBarEx;
            if (selectedCam != null)
            {
                // Only the 1200 model gets the device write (control code into Aperture, then the
                // value into Pan); every USB model gets the INI save.
                if (is_1200USBCamera == true)
                {
                    selectedCam.Aperture.Val = 0x7081E;
                    selectedCam.Pan.Val = gain.Value;
                }
                // Saved under the slider's control name, so that name is the INI key for this
                // value.
                WriteUSBCameraParmToINI(gain.Name.ToString(), gain.Value.ToString());
            }
        }
        private void VideoParmform_TeExposure_TrackValueChaned(object sender, EventArgs e)
        {
            if (selectedCam != null)
            {
                // The 1200 USB camera's change runs on TeExposure_oThread while the slider stays
                // disabled, so a second drag can't start another thread.
                if (is_1200USBCamera == true)//1200的USB相機，由於減Gain會讓第一個畫面，不起來
                {
                    VideoParmform.teExposure.Enabled = false;

                    // A thread is started only when none is recorded, so events during a running
                    // change start nothing new.
                    if (TeExposure_oThread == null)
                    {
                        TeExposure_oThread = new Thread(new ThreadStart(setTeExposure_oThread_void));
                        TeExposure_oThread.IsBackground = true;
                        TeExposure_oThread.Start();
                    }
                    // Waits until TeExposure_oThread reads null, checking up to 10000 times with
                    // Delay(20) between checks; if it never clears, the loop ends after the last
                    // check.
                    for (int i = 0; i < 10000; i++)
                    {
                        if (TeExposure_oThread == null) { break; }
                        Delay(20);
                    }
                    VideoParmform.teExposure.Enabled = true;
                }
                else//control CMOS sensor exposure time
                {
                    // Writing this code to Aperture before reading Pan selects which value Pan
                    // returns; the equality check then skips an unchanged value.
                    selectedCam.Aperture.Val = 0x50050;

                    if (selectedCam.Pan.Val == (sender as oComponent.TrackEditBarEx).Value) return;

                    // A different code is written to Aperture before the Pan write, so the write
                    // goes through a separate code from the read above.
                    selectedCam.Aperture.Val = 0x50;
                    selectedCam.Pan.Val = (sender as oComponent.TrackEditBarEx).Value;
                    WriteUSBCameraParmToINI((sender as oComponent.TrackEditBarEx).Name.ToString(), (sender as oComponent.TrackEditBarEx).Value.ToString());
                }
            }
            else
            {
                // Network path: waits, then sends the value only if it differs from the cached
                // one.
                Delay(100);

                oComponent.TrackEditBarEx ex = sender as oComponent.TrackEditBarEx;
                if (before_TeExposure_Value == ex.Value) return;

                // Mode 1 with an explicit exposure value; the slider value is cast to ushort.
                HttpSetExp(Pttp_IP_select, 1, (ushort)ex.Value);
                before_TeExposure_Value = ex.Value;
            }
        }
        private void VideoParmform_CkExposure_CheckedChanged(object sender, EventArgs e)
        {
            if (selectedCam != null)
            {
                // USB path: checked sets Exposure.Flag to 1 and unchecked sets it to 2, and each
                // side enables a different mix of sliders.
                if (VideoParmform.ckExposure.Checked)
                {
                    selectedCam.Exposure.Flag = 1; //1=Mangul

                    // The handler is detached while Value is set from the device, so loading the
                    // current value does not send it back to the camera.
                    VideoParmform.teExposure.TrackValueChaned -= VideoParmform_TeExposure_TrackValueChaned;

                    Delay(100);

                    selectedCam.Aperture.Val = 0x50050;
                    VideoParmform.teExposure.Value = selectedCam.Pan.Val;


                    // With the box checked the exposure slider only shows the device value;
                    // brightness is enabled and the USB gain slider disabled.
                    VideoParmform.teExposure.Enabled = false;

                    

                    VideoParmform.teExposure.TrackValueChaned += VideoParmform_TeExposure_TrackValueChaned;

                    VideoParmform.teBrightness.Enabled = true;
                    VideoParmform.TeUVCGain.Enabled = false;

                }
                else
                {
                    selectedCam.Exposure.Flag = 2;

                    VideoParmform.teExposure.TrackValueChaned -= VideoParmform_TeExposure_TrackValueChaned;

                    Delay(100);

                    // Reloads the exposure slider from the device under the same Aperture code
                    // used by the exposure handler.
                    selectedCam.Aperture.Val = 0x50050;
                    VideoParmform.teExposure.Value = selectedCam.Pan.Val;

                    VideoParmform.teExposure.Enabled = true;


                    VideoParmform.teExposure.TrackValueChaned += VideoParmform_TeExposure_TrackValueChaned;

                    // The reverse of the checked branch: exposure and USB gain are editable and
                    // brightness is disabled.
                    VideoParmform.teBrightness.Enabled = false;
                    VideoParmform.TeUVCGain.Enabled = true;

                    // The gain slider is loaded from Pan under its own Aperture code, with its
                    // handler detached so the load is not written back.
                    VideoParmform.TeUVCGain.TrackValueChaned -= VideoParmform_TeUVCGain_TrackValueChaned;

                    selectedCam.Aperture.Val = 0x6EA1E;
                    VideoParmform.TeUVCGain.Value = selectedCam.Pan.Val;

                    VideoParmform.TeUVCGain.TrackValueChaned += VideoParmform_TeUVCGain_TrackValueChaned;
                }
            }
            else
            {
                // Network path: the checkbox is disabled for the whole request sequence so it
                // can't be toggled again midway; Refresh repaints it at once.
                CheckBox ck = sender as CheckBox;
                ck.Enabled = false;
                ck.Refresh();
                if (ck.Checked)//自動曝光
                {
                    Delay(30);

                    // Checked sends exposure mode 0 with value 0, locks both sliders and then
                    // waits two seconds.
                    isAec = 0;
                    HttpSetExp(Pttp_IP_select, isAec, 0);

                    VideoParmform.teExposure.Enabled = false;

                    this.videoParam.TeUVCGain.Enabled = false;

                    DelaySeconds(2);
                }
                else
                {
                    // Unchecked waits two seconds, sends mode 1 with the value 999999, then reads
                    // every setting back so the sliders show what the camera now holds.
                    DelaySeconds(2);

                    HttpSetExp(Pttp_IP_select, 1, 999999);
                    Delay(100);
                    // Fills the fields by ref, GAIN included; only mTeacherIPCam[0] supplies the
                    // connection arguments.
                    GetVideoParamsAll(mServerHandle, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB, ref BRIGHTNESS, ref MaxBrightness, ref HUE
                            , ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL, ref G3MaxExpTime, ref ExpTimeS, ref GAIN
                            , mTeacherIPCam[0].DirectConnect,
                                            mTeacherIPCam[0].Wan_CameraIP
                    );


                    Delay(30);

                    // Set locally after the read-back; GetVideoParamsAll also writes isAec by ref,
                    // and this line overrides that value.
                    isAec = 1;

                    //以下全是Track控制項更讀設置的值
                    #region 曝光值
                    VideoParmform.teExposure.TrackValueChaned -= VideoParmform_TeExposure_TrackValueChaned;
                    // expValue (uint) is cast to int; the handler is detached so this load does
                    // not trigger HttpSetExp.
                    VideoParmform.teExposure.Value = (int)expValue;

                    //G34以後的開放曝光後用比值相除得來
                    if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network) { HttpSetExp(Pttp_IP_select, 1, (ushort)this.videoParam.TeExposure.Value); }

                    VideoParmform.teExposure.TrackValueChaned += VideoParmform_TeExposure_TrackValueChaned;

                    VideoParmform.teExposure.Enabled = true;
                    #endregion 曝光值

                    #region USB補光
                    this.videoParam.TeUVCGain.Enabled = true;

                    // This gain slider belongs to videoParam; it is rewired to
                    // videoParam_TeUVCGain_TrackValueChaned after Min, Max and Value are set, so
                    // loading GAIN sends nothing.
                    this.videoParam.TeUVCGain.TrackValueChaned -= new EventHandler(videoParam_TeUVCGain_TrackValueChaned);
                    this.videoParam.TeUVCGain.Min = MinGain;
                    this.videoParam.TeUVCGain.Max = MaxGain;
                    this.videoParam.TeUVCGain.Value = GAIN;

                    this.videoParam.TeUVCGain.TrackValueChaned += new EventHandler(videoParam_TeUVCGain_TrackValueChaned);

                    #endregion USB補光



                }
                // Re-enabled only after the whole branch has finished.
                ck.Enabled = true;
            }


        }
        /// <summary>
        /// Runs on videoParam_TeWBR_oThread. Each pass snapshots the drag counter and waits three
        /// Delay(MAX_PULL_ADDR_NUM) periods; if no new slider event arrived, the drag is over and
        /// the red value is written. For example, events 1–3 before the snapshot and 4–5 during the
        /// wait make a second pass (snapshot 5); with no further events that pass writes.
        /// </summary>
        public void VideoParmform_TeWBR_void()
        {
            try
            {
                while (true)
                {
                    int count_B = videoParam_TeWBR_count;
                    Delay(MAX_PULL_ADDR_NUM);
                    Delay(MAX_PULL_ADDR_NUM);
                    Delay(MAX_PULL_ADDR_NUM);
                    if (count_B == videoParam_TeWBR_count)
                    {
                        // Reads the current red value from Pan under this Aperture code and stops
                        // without writing if it already equals the slider.
                        selectedCam.Aperture.Val = 0x50028;
                        if (selectedCam.Pan.Val == VideoParmform.teWBR.Value)
                        {
                            // Clearing the thread field and counter lets the next drag start a
                            // fresh thread from the handler.
                            videoParam_TeWBR_oThread = null;
                            videoParam_TeWBR_count = 0;
                            return;
                        }

                        // The write goes through another Aperture code before Pan is set to the
                        // settled slider value.
                        selectedCam.Aperture.Val = 0x28;
                        selectedCam.Pan.Val = VideoParmform.teWBR.Value;
                        videoParam_TeWBR_oThread = null;
                        videoParam_TeWBR_count = 0;
                        break;
                    }
                }
            }
            catch (Exception) { }
        }
        private void VideoParmform_TeWBR_IPCam_TrackValueChaned(object sender, EventArgs e)
        {
            if (selectedCam != null)
            {
                // USB path only counts the event and starts the debounce thread if none is
                // running; the thread does the device write.
                videoParam_TeWBR_count++;//拉青綠值使用，計算count
                if (videoParam_TeWBR_oThread == null)
                {
                    videoParam_TeWBR_oThread = new Thread(new ThreadStart(VideoParmform_TeWBR_void));
                    videoParam_TeWBR_oThread.IsBackground = true;
                    videoParam_TeWBR_oThread.Start();
                }
            }
            else
            {
                // Network path: waits, then sends red only if it changed, retried once on failure.
                Delay(MAX_PULL_ADDR_NUM);
                if (before_TeWBR_value == VideoParmform.teWBR.Value) return;

                bool ok = HttpSetManualWb_Adj(Pttp_IP_select, MainForm.AdjWb_Mode.WB_R, VideoParmform.teWBR.Value);
                if (!ok)
                    ok = HttpSetManualWb_Adj(Pttp_IP_select, MainForm.AdjWb_Mode.WB_R, VideoParmform.teWBR.Value);

                before_TeWBR_value = VideoParmform.teWBR.Value;
            }
            
        }
        private void VideoParmform_TeWBG_IPCam_TrackValueChaned(object sender, EventArgs e)
        {
            // Green has no USB write; the USB branch does nothing.
            if (selectedCam != null)
            {

            }
            else
            {
                Delay(MAX_PULL_ADDR_NUM);
                if (before_TeWBG_Value == VideoParmform.teWBG.Value) return;

                bool ok = HttpSetManualWb_Adj(Pttp_IP_select, MainForm.AdjWb_Mode.WB_G, VideoParmform.teWBG.Value);
                if (!ok)
                    ok = HttpSetManualWb_Adj(Pttp_IP_select, MainForm.AdjWb_Mode.WB_G, VideoParmform.teWBG.Value);

                before_TeWBG_Value = VideoParmform.teWBG.Value;
            }
        }
        /// <summary>
        /// Same debounce as the red thread, but for blue, stored in Tilt.Val instead of Pan.Val.
        /// </summary>
        public void VideoParmform_TeWBB_void()
        {
            try
            {
                while (true)
                {
                    int count_B = videoParam_TeWBB_count;
                    Delay(MAX_PULL_ADDR_NUM);
                    Delay(MAX_PULL_ADDR_NUM);
                    Delay(MAX_PULL_ADDR_NUM);
                    // The counter did not move during the wait, so the blue slider is treated as
                    // settled.
                    if (count_B == videoParam_TeWBB_count)
                    {
                        selectedCam.Aperture.Val = 0x50028;
                        // Shares the Aperture read code with red; red comes back in Pan and blue
                        // in Tilt.
                        if (selectedCam.Tilt.Val == VideoParmform.teWBB.Value)
                        {
                            videoParam_TeWBB_oThread = null;
                            videoParam_TeWBB_count = 0;
                            return;
                        }
                        selectedCam.Aperture.Val = 0x28;
                        selectedCam.Tilt.Val = VideoParmform.teWBB.Value;
                        videoParam_TeWBB_oThread = null;
                        videoParam_TeWBB_count = 0;
                        break;
                    }
                }
            }
            catch (Exception) { }
        }
        private void VideoParmform_TeWBB_IPCam_TrackValueChaned(object sender, EventArgs e)
        {
            if (selectedCam != null)
            {
                // Counts the event and starts the blue debounce thread if none is running.
                videoParam_TeWBB_count++;//拉青綠值使用，計算count
                if (videoParam_TeWBB_oThread == null)
                {
                    videoParam_TeWBB_oThread = new Thread(new ThreadStart(VideoParmform_TeWBB_void));
                    videoParam_TeWBB_oThread.IsBackground = true;
                    videoParam_TeWBB_oThread.Start();
                }
            }
            else
            {
                // Network path sends blue through HttpSetManualWb_Adj after the wait and duplicate
                // check.
                Delay(MAX_PULL_ADDR_NUM);
                if (before_TeWBB_Value == VideoParmform.teWBB.Value) return;

                bool ok = HttpSetManualWb_Adj(Pttp_IP_select, MainForm.AdjWb_Mode.WB_B, VideoParmform.teWBB.Value);
                if (!ok)
                    ok = HttpSetManualWb_Adj(Pttp_IP_select, MainForm.AdjWb_Mode.WB_B, VideoParmform.teWBB.Value);

                before_TeWBB_Value = VideoParmform.teWBB.Value;
            }
        }

        /// <summary>
        /// 錄像參數視窗 CheckBox控制 白平衡
        /// </summary>
        private void VideoParmform_ckWb_CheckedChanged(object sender, EventArgs e)
        {
            // USB path: checked sets WhiteBalance.Flag to 1 and only shows the current values;
            // unchecked sets it to 2 and makes red and blue editable within device ranges.
            if (selectedCam != null)
            {
                oComponent.CheckBoxEx ck = sender as oComponent.CheckBoxEx;
                ck.Refresh();
                if (ck.Checked)
                {
                    selectedCam.WhiteBalance.Flag = 1; //1=Mangul
                    Delay(MAX_PULL_ADDR_NUM);
                    // All three handlers are detached while the sliders are loaded from the
                    // device, so the loads don't start debounce threads.
                    VideoParmform.teWBR.TrackValueChaned -= VideoParmform_TeWBR_IPCam_TrackValueChaned;
                    VideoParmform.teWBG.TrackValueChaned -= VideoParmform_TeWBG_IPCam_TrackValueChaned;
                    VideoParmform.teWBB.TrackValueChaned -= VideoParmform_TeWBB_IPCam_TrackValueChaned;

                    selectedCam.Aperture.Val = 0x50028;
                    // One Aperture code yields red in Pan and blue in Tilt; green is hidden
                    // because it is not read here.
                    VideoParmform.teWBR.Value = selectedCam.Pan.Val;
                    VideoParmform.teWBB.Value = selectedCam.Tilt.Val;
                    VideoParmform.teWBG.Visible = false;//自動G不會變動


                    VideoParmform.teWBR.TrackValueChaned += VideoParmform_TeWBR_IPCam_TrackValueChaned;
                    VideoParmform.teWBB.TrackValueChaned += VideoParmform_TeWBB_IPCam_TrackValueChaned;
                    VideoParmform.teWBG.TrackValueChaned += VideoParmform_TeWBG_IPCam_TrackValueChaned;

                    // In this branch all three sliders only display values.
                    VideoParmform.teWBR.Enabled =                       
                        VideoParmform.teWBG.Enabled =
                        VideoParmform.teWBB.Enabled = false;
                }
                else
                {
                    selectedCam.WhiteBalance.Flag = 2;

                    VideoParmform.teWBR.Enabled = 
                        VideoParmform.teWBG.Enabled =
                        VideoParmform.teWBB.Enabled = true;

                    VideoParmform.teWBR.TrackValueChaned -= VideoParmform_TeWBR_IPCam_TrackValueChaned;
                    VideoParmform.teWBG.TrackValueChaned -= VideoParmform_TeWBG_IPCam_TrackValueChaned;
                    VideoParmform.teWBB.TrackValueChaned -= VideoParmform_TeWBB_IPCam_TrackValueChaned;

                    // Three Aperture codes read the range and current value in turn: Min first,
                    // then Max, then Value, so the current value is set after the device's own
                    // range is in place.
                    selectedCam.Aperture.Val = 0x5A028;
                    VideoParmform.teWBR.Min = selectedCam.Pan.Val;
                    VideoParmform.teWBB.Min = selectedCam.Tilt.Val;


                    selectedCam.Aperture.Val = 0x64028;
                    VideoParmform.teWBR.Max = selectedCam.Pan.Val;
                    VideoParmform.teWBB.Max = selectedCam.Tilt.Val;

                    selectedCam.Aperture.Val = 0x50028;
                    VideoParmform.teWBR.Value = selectedCam.Pan.Val;
                    VideoParmform.teWBB.Value = selectedCam.Tilt.Val;

                    VideoParmform.teWBR.TrackValueChaned += VideoParmform_TeWBR_IPCam_TrackValueChaned;
                    VideoParmform.teWBG.TrackValueChaned += VideoParmform_TeWBG_IPCam_TrackValueChaned;
                    VideoParmform.teWBB.TrackValueChaned += VideoParmform_TeWBB_IPCam_TrackValueChaned;
                }
            }
            else
            {
                // Network path: checkbox disabled during the requests, as in the exposure handler.
                CheckBox ck = sender as CheckBox;
                ck.Enabled = false;
                ck.Refresh();
                if (ck.Checked)
                {
                    // Checked sends auto-white-balance flag 0, retried once, and locks the three
                    // sliders before a two-second wait.
                    bool ok = HttpSetAutoWb(Pttp_IP_select, 0);
                    if (!ok)
                        ok = HttpSetAutoWb(Pttp_IP_select, 0);

                    VideoParmform.teWBR.Enabled = 
                        VideoParmform.teWBG.Enabled = 
                        VideoParmform.teWBB.Enabled = false;

                    DelaySeconds(2);
                }
                else
                {
                    // Unchecked waits two seconds, sends flag 1, then reads the camera's white
                    // balance into wbR, wbG, wbB.
                    DelaySeconds(2);
                    bool ok = HttpSetAutoWb(Pttp_IP_select, 1);
                    if (!ok)
                        ok = HttpSetAutoWb(Pttp_IP_select, 1);

                    ok = HttpGetWB(Pttp_IP_select, ref isAwb, ref wbR, ref wbG, ref wbB);
                    if (!ok)
                        ok = HttpGetWB(Pttp_IP_select, ref isAwb, ref wbR, ref wbG, ref wbB);

                    VideoParmform.teWBR.TrackValueChaned -= VideoParmform_TeWBR_IPCam_TrackValueChaned;
                    // Each ushort is converted by mAWBUshortToInt before it becomes a slider
                    // value, with that slider's handler detached so nothing is sent back.
                    int V = mAWBUshortToInt(wbR);
                    VideoParmform.teWBR.Value = V;
                    VideoParmform.teWBR.TrackValueChaned += VideoParmform_TeWBR_IPCam_TrackValueChaned;
                    VideoParmform.teWBG.TrackValueChaned -= VideoParmform_TeWBG_IPCam_TrackValueChaned;
                    int G = mAWBUshortToInt(wbG);
                    VideoParmform.teWBG.Value = G;
                    VideoParmform.teWBG.TrackValueChaned += VideoParmform_TeWBG_IPCam_TrackValueChaned;

                    VideoParmform.teWBB.TrackValueChaned -= VideoParmform_TeWBB_IPCam_TrackValueChaned;
                    int B = mAWBUshortToInt(wbB);
                    VideoParmform.teWBB.Value = B;
                    VideoParmform.teWBB.TrackValueChaned += VideoParmform_TeWBB_IPCam_TrackValueChaned;

                    VideoParmform.teWBR.Enabled =
                        VideoParmform.teWBG.Enabled =
                        VideoParmform.teWBB.Enabled = true;

                    // Kept as the last red and blue values read from the camera after leaving auto
                    // white balance.
                    SaveAutoWbTo_R = VideoParmform.teWBR.Value;
                    SaveAutoWbTo_B = VideoParmform.teWBB.Value;

                    // G34 手動恢復白平衡會自動開啟曝光
                    if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network)
                    {
                        // For models other than the three listed, turning auto white balance off
                        // also clears the exposure checkbox.
                        VideoParmform.ckExposure.Checked = false;
                    }
                }

                ck.Enabled = true;
            }
        }
        #endregion 韌性, 曝光, 白平衡

        /// <summary>
        /// Reuses the window if it exists and is not disposed; otherwise creates it, initialises it
        /// and shows it owned by this form.
        /// </summary>
        private void BtVideoParamFrom_Click(object sender, EventArgs e)
        {
            if (VideoParmform != null)
                if (!VideoParmform.IsDisposed)
                {
                    VideoParmform.TopMost = true;
                    VideoParmform.Visible = true;
                    VideoParmform.Width = 350;
                    // Height depends on the primary screen's width in pixels: 1920 or less gives
                    // 800, so a 2560-wide screen gives 1150.
                    int real_ScreenDPI = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    if (real_ScreenDPI <= 1920)
                    {
                        VideoParmform.Height = 800;
                    }
                    else
                        VideoParmform.Height = 1150;

                    // The videoParam panel is moved into the window each time and placed below the
                    // title bar.
                    VideoParmform.Controls.Add(this.videoParam);
                    this.videoParam.Dock = DockStyle.None;
                    this.videoParam.Location = new System.Drawing.Point(VERTRES, VideoParmform.TitleBarHeight+ VERTRES/2);
                    // Fills to 20 pixels above the bottom: with a height of 800 and a top of 50,
                    // the panel gets 730.
                    this.videoParam.Height = VideoParmform.Height - (this.videoParam.Location.Y + 20);
                    this.videoParam.Width = VideoParmform.Width - 20;

                    this.videoParam.Visible = true;
                    this.videoParam.BringToFront();

                    // Scrolls the parameter panel back to the top on every opening.
                    System.Drawing.Point data = new System.Drawing.Point(0, 0);
                    this.videoParam.fpnVideoParam.AutoScrollPosition = data;
                    return;
                }

            // First opening, or the earlier window was disposed.
            VideoParmform = new VideoParmForm1();
            VideoParamForm1Init();
            VideoParmform.Show(this);

            System.Drawing.Point data1 = new System.Drawing.Point(0, 0);
            this.videoParam.fpnVideoParam.AutoScrollPosition = data1;
        }

        #endregion 影像參數

        #region Wifi list
        /// <summary>
        /// Fills the Wi-Fi list window: localised captions, click handlers, and for each saved
        /// camera a radio button in panel1 with a matching disabled checkbox in panel2 on the same
        /// row.
        /// </summary>
        public void WifiListFormInit()
        {
             int picturelocY, listlocx = 0;

            // The copy into tempWificam happens once; later calls leave tempWificam as it is.
            if (IsFirstRrnWifilisForm)
            {
                IsFirstRrnWifilisForm = false;
                for (int i = 0; i < SaveWificam.Length; i++)
                {
                    tempWificam[i] = SaveWificam[i];
                }
            }
            wifiListform.BackColor = this.BackColor;
            wifiListform.ForeColor = this.ForeColor;
            // Captions come from the language INI section "wifioptionform", one key per control.
            wifiListform.groupBox1.Text = oLang.oReadLangFromIni("wifioptionform", "Text_groupBox1");
            wifiListform.groupBox3.Text = oLang.oReadLangFromIni("wifioptionform", "Text_groupBox3");
            wifiListform.groupBox2.Text = oLang.oReadLangFromIni("wifioptionform", "Text_groupBox2");
            wifiListform.btCountectApc.Text = oLang.oReadLangFromIni("wifioptionform", "Text_button2");
            wifiListform.label9.Text = oLang.oReadLangFromIni("wifioptionform", "Text_label9");
            wifiListform.rdScreenNo0.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo0");
            wifiListform.rdScreenNo1.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo1");
            wifiListform.rdScreenNo2.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo2");
            wifiListform.rdScreenNo3.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo3");
            wifiListform.rdScreenNo4.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo4");
            wifiListform.rdScreenNo5.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo5");
            wifiListform.rdScreenNo6.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo6");
            wifiListform.rdScreenNo7.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo7");
            wifiListform.rdScreenNo8.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo8");
            wifiListform.btChoseScreenNo.Text = oLang.oReadLangFromIni("wifioptionform", "Text_btChoseScreenNo");
            // Removing before adding keeps exactly one subscription per button when this method
            // runs more than once.
            wifiListform.btCountectApc.Click -= new EventHandler(wifiListformbtCountectApc_Click);
            wifiListform.btCountectApc.Click += new EventHandler(wifiListformbtCountectApc_Click);
            wifiListform.btChoseScreenNo.Click -= new EventHandler(wifiListformbtChoseScreenNo_Click);
            wifiListform.btChoseScreenNo.Click += new EventHandler(wifiListformbtChoseScreenNo_Click);

            // The connect button is enabled only when ScreenNumber is not 1.
            if (wnds.ScreenNumber == 1) wifiListform.btCountectApc.Enabled = false; else wifiListform.btCountectApc.Enabled = true;//沒接PC不可連線
            // Rows start 20 pixels above groupBox1's top.
            picturelocY = wifiListform.groupBox1.Location.Y - 20;//groubox顯示是往上10pixel
            listlocx = VERTRES;
            for (int i = 0; i < SaveWificam.Length; i++)
            {
                // Empty slots make no row, so rows stay packed with no gaps.
                if (SaveWificam[i] == null) continue;

                RadioButton picdisplay = new RadioButton();
                picdisplay.Name = picdisplay.Text = SaveWificam[i].DisplayUserName.ToString();
                wifiListform.panel1.Controls.Add(picdisplay);
                picdisplay.Location = new System.Drawing.Point(listlocx, picturelocY);
                picdisplay.Visible = true;
                // The fixed size makes picdisplay.Height 16 below, so each row is 16 + VERTRES
                // pixels lower than the last (26 if VERTRES were 10).
                picdisplay.Size = new System.Drawing.Size(130, 16);

                CheckBox listdisplay = new CheckBox();
                listdisplay.Name = listdisplay.Text = SaveWificam[i].DisplayUserName.ToString();
                wifiListform.panel2.Controls.Add(listdisplay);
                listdisplay.Location = new System.Drawing.Point(10, picturelocY);
                listdisplay.Visible = true;
                // The panel2 checkbox shows the same name but can't be changed.
                listdisplay.Enabled = false;

                picturelocY = (picturelocY + picdisplay.Height) + VERTRES;
            }
        }
        /// <summary>
        /// Records the name of the checked radio button, then shows the screen-number panel unless
        /// that name is "99999".
        /// </summary>
        private void wifiListformbtCountectApc_Click(object sender, EventArgs e)
        {
            //按連線按鈕,記錄下來是要連線到的Wifi, 
            foreach (RadioButton s in wifiListform.panel1.Controls)
            {
                // If no radio is checked, ChoseWifiName keeps its earlier value; if several are,
                // the last one in panel1's control order wins.
                if (s.Checked == true) ChoseWifiName = s.Text;
            }

            // Returns without showing the screen-number panel when the recorded name is "99999".
            if (ChoseWifiName == "99999") return;//沒按的話跳出不換Name
            wifiListform.ChoseScreenNoPl.Visible = true;//按了之後顯示畫面是要用來顯示哪一個廣播端
        }
        #endregion Wifi lis
    }
}
