/*
 * Switches a camera between automatic and manual exposure when the exposure check box changes, and
 * turns pulse values into step counts for the exposure slider. The toggle handler takes one of two
 * routes. If selectedCam is set, it drives a local device through that object's properties.
 * Otherwise it drives a network camera over HTTP and then reads every setting back with
 * GetVideoParamsAll into shared form fields. In both routes the sliders' change handlers are
 * detached while values are pushed in and attached again afterwards, and the exposure, brightness
 * and gain sliders are enabled to match the mode. setManulExposureByGain feeds a converted gain
 * into NewTeExposureToExposureValue, which walks model-specific step tables through repeated
 * GetCutValueByTimes calls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using log4net;
using System.Diagnostics;
using Veltetec.oComponent;
using System.Management;
using Veltetec.oTool;
using Point = System.Drawing.Point;
using System.IO.Ports;
using AForge.Controls;
using System.Data.OleDb;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using ThoughtWorks.QRCode.Codec;
using System.Net.Http;
using Veltetec.Properties;



namespace Veltetec
{
    /// <summary>
    /// 主介面表單
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        /// <summary>
        /// Runs when the exposure check box changes: checked means automatic exposure and unchecked
        /// means manual. The local route needs selectedCam. The network route uses Pttp_IP_select
        /// and reads from the first entry of mTeacherIPCam.
        /// </summary>
        private void videoParam_CkExposure_CheckedChanged(object sender, EventArgs e)
        {
            if (selectedCam != null)
            { 
                //video uvc連線中的實作部份
                //屏幕截圖時要暫停一下
                if (selectedCam.StopSyncDevice == true)
                {
                    // While device sync is stopped the toggle is ignored. The box keeps its new
                    // tick, but no flag, device property or slider is changed.
                    return;
                }
                // The box is repainted at once so its new state shows before the delays and device
                // writes that follow.
                videoParam.CkExposure.Refresh();
                if (videoParam.CkExposure.Checked)
                {

                    //自動曝光模式

                    selectedCam.Exposure.Flag = 1;
                    writeLog("test118888=曝光模式=1");

                    // The handler is removed before Value is set from the device, so this
                    // programmatic update does not run the slider's edit handler. A new delegate
                    // with the same target and method matches the existing subscription, so
                    // removal works.
                    videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);

                    Delay(100);





                    // Aperture.Val is written with the value marked esp off, and Pan.Val is read
                    // straight after. The exposure shown on the slider comes from that read.
                    selectedCam.Aperture.Val = 0x50050;//esp off

                    videoParam.TeExposure.Value = selectedCam.Pan.Val;
                     
                    // Only for exposure types 8192 and 0x55 is the slider's time string also sent
                    // to the device through SetUSBGOP.
                    if (videoParam.TeExposure.Exptype == 8192 || videoParam.TeExposure.Exptype == 0x55) SetUSBGOP(videoParam.TeExposure.ExpTimeStr, selectedCam);
                    // In automatic mode the exposure slider is locked. Its handler is attached
                    // again only after the value and enabled state are settled.
                    videoParam.TeExposure.Enabled = false;
                    videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);


                    // Automatic mode leaves brightness adjustable and gain locked; the manual
                    // branch below does the reverse.
                    videoParam.TeBrightness.Enabled = true;
                    videoParam.TeUVCGain.Enabled = false;


                }
                else
                {

                    //手動曝光脈衝值調整

                    writeLog("test118888=曝光模式=2");
                    // Flag 2 marks manual mode, against 1 in the automatic branch.
                    selectedCam.Exposure.Flag = 2;
                    videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                    Delay(100);
                    
                    // The same write-then-read sequence as in the automatic branch refreshes the
                    // exposure slider from the device.
                    selectedCam.Aperture.Val = 0x50050;//esp off
                    videoParam.TeExposure.Value = selectedCam.Pan.Val;
                    videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);

                    videoParam.TeUVCGain.TrackValueChaned -= new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                    // Gain is read the same way after writing the value marked ag on.
                    // save_TeUVCGain keeps that reading together with the slider value.
                    selectedCam.Aperture.Val = 0x6EA96;//ag on
                    save_TeUVCGain = videoParam.TeUVCGain.Value = selectedCam.Pan.Val;
                    videoParam.TeUVCGain.TrackValueChaned += new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                    Delay(100);
                    
                    // Manual mode unlocks exposure and gain and locks brightness.
                    videoParam.TeExposure.Enabled = true;
                    videoParam.TeBrightness.Enabled = false;
                    videoParam.TeUVCGain.Enabled = true;

                }

            }
            else
            {

                // The network route disables the box for its whole run, so another click cannot
                // start a second round of HTTP calls until it is re-enabled at the end.
                CheckBox iCheck = (sender as CheckBox);
                iCheck.Enabled = false;
                iCheck.Refresh();
                if (iCheck.Checked)
                {
                    //自動曝光模式
                    Delay(30);
                    // Automatic mode is sent as isAec 0 with exposure 0, and then the shared
                    // fields are refilled from the camera.
                    isAec = 0;
                    HttpSetExp(Pttp_IP_select, isAec, 0);
                    // Every ref argument is overwritten with the camera's current setting. Of
                    // these, expValue and GAIN feed the sliders below.
                    GetVideoParamsAll(
                        mServerHandle,
                        ref isAec,
                        ref expValue,
                        ref wExpTimeMax,
                        ref isAwb,
                        ref wbR,
                        ref wbG,
                        ref wbB,
                        ref BRIGHTNESS,
                        ref MaxBrightness,
                        ref HUE,
                        ref CONTRAST,
                        ref SHARPNESS,
                        ref GAMMA,
                        ref SATURATION,
                        ref AUTOBLC,
                        ref BLCLEVEL,
                        ref ANTIFOG,
                        ref AGCLEVEL,
                        ref G3MaxExpTime,
                        ref ExpTimeS,
                        ref GAIN,
                        mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);

                    // Exposure is shown but locked, with its handler detached while the value read
                    // from the camera is assigned.
                    videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                    videoParam.TeExposure.Enabled = false;
                    videoParam.TeExposure.Value = (int)expValue;
                    videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);


                    videoParam.TeBrightness.Enabled = true;
                    // The gain slider is also locked and synced with its handler detached. GAIN is
                    // cast to int for it.
                    videoParam.TeUVCGain.TrackValueChaned -= new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                    videoParam.TeUVCGain.Enabled = false;

                    videoParam.TeUVCGain.Value = (int)GAIN;
                    videoParam.TeUVCGain.TrackValueChaned += new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                  
                    // A one-second wait before the box is re-enabled.
                    DelaySeconds(1);


                }
                else
                {
                    //手動曝光脈衝值調整

                    Delay(500);
                    // ioriginExp receives the exposure the camera reports before switching, kept
                    // apart from expValue so it can be sent back later.
                    uint ioriginExp = 0;



                    GetVideoParamsAll(
                        mServerHandle,
                        ref isAec,
                        ref ioriginExp,
                        ref wExpTimeMax,
                        ref isAwb,
                        ref wbR,
                        ref wbG,
                        ref wbB,
                        ref BRIGHTNESS,
                        ref MaxBrightness,
                        ref HUE,
                        ref CONTRAST,
                        ref SHARPNESS,
                        ref GAMMA,
                        ref SATURATION,
                        ref AUTOBLC,
                        ref BLCLEVEL,
                        ref ANTIFOG,
                        ref AGCLEVEL,
                        ref G3MaxExpTime,
                        ref ExpTimeS,
                        ref GAIN,
                        mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                    // Manual mode is requested with exposure 999999. After 100 ms the settings are
                    // read again, this time into expValue, which is the value the slider shows
                    // below.
                    HttpSetExp(Pttp_IP_select, 1, 999999);
                    Delay(100);
                    GetVideoParamsAll(
mServerHandle,
ref isAec,
ref expValue,
ref wExpTimeMax,
ref isAwb,
ref wbR,
ref wbG,
ref wbB,
ref BRIGHTNESS,
ref MaxBrightness,
ref HUE,
ref CONTRAST,
ref SHARPNESS,
ref GAMMA,
ref SATURATION,
ref AUTOBLC,
ref BLCLEVEL,
ref ANTIFOG,
ref AGCLEVEL,
ref G3MaxExpTime,
ref ExpTimeS,
ref GAIN,
mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
                    // Removing and then adding the click handler leaves the label with exactly one
                    // subscription, however many times this branch runs.
                    videoParam.LbBLCLEVEL.Click-= new System.EventHandler(this.videoParam_LbBLCLEVEL_Click);
                    videoParam.LbBLCLEVEL.Click += new System.EventHandler(this.videoParam_LbBLCLEVEL_Click);
                    // The backlight level slider takes the BLCLEVEL just read, with its handler
                    // detached during the assignment.
                    videoParam.TeBLCLEVEL.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
                        videoParam.TeBLCLEVEL.Value = BLCLEVEL;
                   videoParam.TeBLCLEVEL.TrackValueChaned += new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
                    videoParam.CkANTIFOG.CheckedChanged -= videoParam_RdANTIFOG0_CheckedChanged;
                   // ANTIFOG 99 hides the anti-fog box. 0 shows it unchecked and any other value
                   // shows it checked. Its handler stays detached during all of this.
                   if (ANTIFOG == 99) videoParam.CkANTIFOG.Visible = false;
                    else
                        videoParam.CkANTIFOG.Visible = true;
                    if (ANTIFOG == 0)
                    {
                        videoParam.CkANTIFOG.Checked = false;
                    }
                    else
                    {
                        videoParam.CkANTIFOG.Checked = true;
                    }
                    videoParam.CkANTIFOG.CheckedChanged += videoParam_RdANTIFOG0_CheckedChanged;
                    Delay(30);
                    // isAec now records manual mode for later use of the shared fields.
                    isAec = 1;
                    videoParam.TeExposure.TrackValueChaned -= new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                    // The machine type is copied into TrackEditBarEx's static field before the
                    // slider's Value is assigned on the next line.
                    TrackEditBarEx.Pttp_DVS_MACHINE_TYPE_select_static = Pttp_DVS_MACHINE_TYPE_select.ToString();
                    videoParam.TeExposure.Value = (int)expValue;//設定好值再打開功能

                    // Except on the G34K and the two USBCamer1200 types, the exposure read before
                    // the 999999 request is sent back. For example, if the camera first reported
                    // 300, it is set back to 300 while the slider shows the value read after the
                    // request.
                    if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K
                        && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network
                        && Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP
                        )
                    {
                        HttpSetExp(Pttp_IP_select, 1, ioriginExp);
                    }
                    // As in the local route, only types 8192 and 0x55 also pass the slider's time
                    // string on, here through SetNetGOP to the network camera.
                    if (videoParam.TeExposure.Exptype == 8192 || videoParam.TeExposure.Exptype == 0x55) SetNetGOP(videoParam.TeExposure.ExpTimeStr, Pttp_IP_select);
                    videoParam.TeExposure.TrackValueChaned += new System.EventHandler(this.videoParam_TeExposure_TrackValueChaned);
                    videoParam.TeExposure.Enabled = true;
                    videoParam.TeBrightness.Enabled = false;
                    videoParam.TeUVCGain.Enabled = true;
                    videoParam.TeUVCGain.TrackValueChaned -= new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);

                    // The gain range is set from MinGain and MaxGain before the gain value is
                    // assigned.
                    videoParam.TeUVCGain.Min = MinGain;
                    videoParam.TeUVCGain.Max = MaxGain;
                    save_TeUVCGain = videoParam.TeUVCGain.Value = GAIN;
                    videoParam.TeUVCGain.TrackValueChaned += new System.EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
                    DelaySeconds(1);


                }
                // Reached after both the automatic and the manual network branches.
                iCheck.Enabled = true;
            }
        }

        /// <summary>
        /// Acts only for three sensor models at or above an exposure threshold: 0x47 for IMX482_1
        /// and IMX174_Fps30, and 0xE0 for IMX174_1. For any other model or a lower exposure it does
        /// nothing. The exposure argument only decides whether to act; the value written is derived
        /// from gain.
        /// </summary>
        private void setManulExposureByGain( DVS_MACHINE_TYPE videoType,int exposure, int gain)
        {
            //這組指令組要觀察兩種pattern
            {
                bool flag = false;
                if (videoType == DVS_MACHINE_TYPE.IMX482_1 && exposure >= 0x47)
                {
                    flag = true;
                }
                else if (videoType == DVS_MACHINE_TYPE.IMX174_Fps30 && exposure >= 0x47)
                {
                    flag=true;
                }
                else if(videoType== DVS_MACHINE_TYPE.IMX174_1 && exposure >= 0xE0)
                {
                    
                    flag = true;
                }
                if (flag)
                {
                    // gain is converted by TeExposureToExposureValue in display mode 3 and
                    // multiplied by VERTRES. NewTeExposureToExposureValue in display mode 1 then
                    // turns the product into a step count.
                    int ivalue = TeExposureToExposureValue(videoType, 3, gain);
                    ivalue = ivalue * VERTRES;
                    ivalue = NewTeExposureToExposureValue(videoType, 1, ivalue);

                    int ivalue2 = 0x5;
                    string mode_name = "manual";

                    //UVC and 1200
                    if (selectedCam != null)
                    {
                        // Four property writes go to the local device in order. An exception is
                        // only printed to the console, which skips the remaining writes in the
                        // block, but the sliders below are still updated.
                        try
                        {
                            // 0x1 修改模式 更改為手動
                            oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 5, 0x7081E, 2, "");
                            oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 0, 0x5, 2, "");
                            oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 0x5, 0x50, 2, "");
                            // 0x4 曝光時間	
                            oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 1, 0, ivalue, 2, "");
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.StackTrace);
                        }
                    }
                    //Network
                    else
                    {
                        // A network camera gets manual mode with the computed exposure, then gain
                        // 0x5 through the video parameter call.
                        HttpSetExp(Pttp_IP_select, 1, (uint)ivalue);
                        HttpSetVideoParameterNew(
                                                    Pttp_IP_select
                                                    ,
                                                     Adjvideoparameter.Gain,
                                                    0x5
                                                );
                    }

                    //資料保存
                    videoParam.TeExposure.Value = ivalue;
                    // The sliders take the computed exposure and gain 5, the same gain the network
                    // route sends.
                    videoParam.TeUVCGain.Value = 5;




                }
            }
        }
        /// <summary>
        /// Converts a pulse value into a count of table steps. Each table entry subtracts a fixed
        /// amount a set number of times, and each subtraction that leaves the remainder at zero or
        /// above adds one. The first subtraction that goes below zero returns the count. For
        /// example, 12 gives 11, 7 and 2 (three steps), then 2-10 is negative, so the result is 3.
        /// With 100, nine subtractions of 10 leave exactly 0 and the next 25 goes negative, so the
        /// result is 12. Zero or a negative value returns 0.
        /// </summary>
        int NewTeExposureToExposureValue(DVS_MACHINE_TYPE ExpType, int DisplayMode, int val_)
        {
            // iTval stays 0 unless DisplayMode is 1. If the remainder never went negative, it is
            // set to the full count after the last table and that count is returned.
            int iTval = 0;
            if (DisplayMode == 1) // 顯示模式：快門
            {
                //GetCutValueByTimes順序如下
                //1. iCutCount 次數
                //2. 刪減的脈衝值
                int[] ivalue = new int[2] { val_, iTval };
                // IMX174_Fps30 uses the same amounts and repeat counts as the unconditional table
                // below: 266 steps covering 718000 in total.
                if (ExpType == DVS_MACHINE_TYPE.IMX174_Fps30)
                {
                    ivalue = GetCutValueByTimes(1, 0x0001, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//1
                    ivalue = GetCutValueByTimes(1, 0x0004, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//5
                    ivalue = GetCutValueByTimes(1, 0x0005, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//10
                    ivalue = GetCutValueByTimes(9, 0x000A, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//100
                    ivalue = GetCutValueByTimes(1, 0x0019, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//125
                    ivalue = GetCutValueByTimes(1, 0x0014, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//150
                    ivalue = GetCutValueByTimes(1, 0x000F, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//180
                    ivalue = GetCutValueByTimes(1, 0x0014, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//210
                    ivalue = GetCutValueByTimes(7, 0x0050, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//500
                    ivalue = GetCutValueByTimes(1, 0x005A, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//600
                    ivalue = GetCutValueByTimes(1, 0x0046, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//700
                    ivalue = GetCutValueByTimes(24, 0x0064, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//2500
                    ivalue = GetCutValueByTimes(0x000F, 0x00C8, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//5500
                    ivalue = GetCutValueByTimes(1, 0x012C, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//6000
                    ivalue = GetCutValueByTimes(0x0011, 0x00C8, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//8200
                    ivalue = GetCutValueByTimes(0x20, 0x0190, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//16000
                    ivalue = GetCutValueByTimes(1, 0x01F4, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//20500
                    ivalue = GetCutValueByTimes(1, 0x05DC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];
                    ivalue = GetCutValueByTimes(5, 0x0258, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//22900
                    ivalue = GetCutValueByTimes(4, 0x0320, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//26100
                    ivalue = GetCutValueByTimes(1, 0x02BC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//27700
                    ivalue = GetCutValueByTimes(1, 0x0384, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//29700
                    ivalue = GetCutValueByTimes(1, 0x02BC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//31300
                    ivalue = GetCutValueByTimes(0x0037, 0x0320, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//62400
                    ivalue = GetCutValueByTimes(0x16, 0x0708, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//78600
                    ivalue = GetCutValueByTimes(1, 0x044C, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//82000
                    ivalue = GetCutValueByTimes(0x3C, 0x2710, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//146400
                }
                // IMX482_1 matches the other tables for its first 128 steps, then uses its own
                // final entries, giving 256 steps covering 950000 in total.
                if (ExpType == DVS_MACHINE_TYPE.IMX482_1)
                {
                    ivalue = GetCutValueByTimes(1, 0x0001, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//1
                    ivalue = GetCutValueByTimes(1, 0x0004, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//5
                    ivalue = GetCutValueByTimes(1, 0x0005, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//10
                    ivalue = GetCutValueByTimes(9, 0x000A, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//100
                    ivalue = GetCutValueByTimes(1, 0x0019, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//125
                    ivalue = GetCutValueByTimes(1, 0x0014, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//150
                    ivalue = GetCutValueByTimes(1, 0x000F, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//180
                    ivalue = GetCutValueByTimes(1, 0x0014, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//210
                    ivalue = GetCutValueByTimes(7, 0x0050, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//500
                    ivalue = GetCutValueByTimes(1, 0x005A, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//600
                    ivalue = GetCutValueByTimes(1, 0x0046, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//700
                    ivalue = GetCutValueByTimes(24, 0x0064, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//2500
                    ivalue = GetCutValueByTimes(0x0F, 0x00C8, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//5500
                    ivalue = GetCutValueByTimes(1, 0x012C, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//6000
                    ivalue = GetCutValueByTimes(0x11, 0x00C8, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//8200
                    ivalue = GetCutValueByTimes(0x20, 0x0190, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//16000
                    ivalue = GetCutValueByTimes(1, 0x01F4, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//20500
                    ivalue = GetCutValueByTimes(1, 0x05DC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];
                    ivalue = GetCutValueByTimes(5, 0x0258, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//22900
                    ivalue = GetCutValueByTimes(4, 0x0320, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//26100
                    ivalue = GetCutValueByTimes(1, 0x02BC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//27700
                    ivalue = GetCutValueByTimes(1, 0x0384, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//29700
                    ivalue = GetCutValueByTimes(1, 0x02BC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//31300
                    ivalue = GetCutValueByTimes(0x26, 0x04B0, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//66000
                    ivalue = GetCutValueByTimes(1, 0x044C, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//70400
                    ivalue = GetCutValueByTimes(0x04, 0x1388, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//126400
                    ivalue = GetCutValueByTimes(0x55, 0x2710, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//325400
                }
                {
                    ivalue = GetCutValueByTimes(1, 0x0001, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//1
                    ivalue = GetCutValueByTimes(1, 0x0004, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//5
                    ivalue = GetCutValueByTimes(1, 0x0005, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//10
                    ivalue = GetCutValueByTimes(9, 0x000A, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//100
                    ivalue = GetCutValueByTimes(1, 0x0019, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//125
                    ivalue = GetCutValueByTimes(1, 0x0014, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//150
                    ivalue = GetCutValueByTimes(1, 0x000F, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//180
                    ivalue = GetCutValueByTimes(1, 0x0014, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//210
                    ivalue = GetCutValueByTimes(7, 0x0050, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//500
                    ivalue = GetCutValueByTimes(1, 0x005A, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//600
                    ivalue = GetCutValueByTimes(1, 0x0046, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//700
                    ivalue = GetCutValueByTimes(24, 0x0064, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//2500
                    ivalue = GetCutValueByTimes(0x0F, 0x00C8, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//5500
                    ivalue = GetCutValueByTimes(1, 0x012C, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//6000
                    ivalue = GetCutValueByTimes(0x11, 0x00C8, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//8200
                    ivalue = GetCutValueByTimes(0x20, 0x0190, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//16000
                    ivalue = GetCutValueByTimes(1, 0x01F4, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//20500
                    ivalue = GetCutValueByTimes(1, 0x05DC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];
                    ivalue = GetCutValueByTimes(5, 0x0258, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//22900
                    ivalue = GetCutValueByTimes(4, 0x0320, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//26100
                    ivalue = GetCutValueByTimes(1, 0x02BC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//27700
                    ivalue = GetCutValueByTimes(1, 0x0384, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//29700
                    ivalue = GetCutValueByTimes(1, 0x02BC, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//31300
                    ivalue = GetCutValueByTimes(0x0037, 0x0320, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//62400
                    ivalue = GetCutValueByTimes(0x16, 0x0708, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//78600
                    ivalue = GetCutValueByTimes(1, 0x044C, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//82000
                    ivalue = GetCutValueByTimes(0x3C, 0x2710, ivalue[0], ivalue[1]); if (ivalue[0] < 0) return ivalue[1];//146400
                }
                iTval = ivalue[1];
            }
            return iTval;
        }
        /// <summary>
        /// Subtracts cutValue from val_ up to times times, adding one to value for each subtraction
        /// that leaves val_ at zero or above. It stops at the first subtraction that goes below
        /// zero. It returns {remainder, count}, and a negative remainder is the caller's signal to
        /// stop. For example, times 9, cutValue 10, val_ 35 and value 3 give 25, 15 and 5 (count
        /// 6), then -5 stops the loop, returning {-5, 6}. A times of zero or less returns the
        /// inputs unchanged.
        /// </summary>
        int[] GetCutValueByTimes(int times, int cutValue, int val_, int value)
        {

            int[] ret = new int[2];
            for (int i = 0; i < times; i++)
            {
                val_ -= cutValue;
                // The failing subtraction does not count, but its negative result is still
                // returned in ret[0].
                if (val_ < 0)
                {
                    break;
                }
                value++;
            }
            ret[0] = val_;
            ret[1] = value;
            return ret;
        }
      
    }


}
