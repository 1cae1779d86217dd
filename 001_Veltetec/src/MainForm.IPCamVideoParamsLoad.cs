/*
 * Loads a camera's current video settings into the video-parameter panel and sets which
 * channel-mode controls that panel shows. mn1Screen_GetVideoParamsAll_void fills the shared fields
 * through one GetVideoParamsAll call by ref, then copies each field into its control. It detaches
 * each control's change handler around the assignment so that loading does not run the handler.
 * The three s_workmode_ mappers turn USBCamera1200WorkMode into channel codes. Those are the same
 * codes ssss_chdisplay_value reads back from selectedCam.Pan.Val, together with IsImageMode, the
 * work mode and the camera's ExpType, to size, check and show or hide the channel buttons and
 * colour controls. TmClose_Elapsed counts timer ticks into countDown and hides picLoading once the
 * count passes 30.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Web;
using System.Windows.Forms.VisualStyles;
using Veltetec;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using OpenCvSharp;
using System.Drawing.Drawing2D;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Its SelectedWindowIndex picks the entry of hw_Players whose brightness range and
        /// brightness key are used when the panel is loaded.
        /// </summary>
        public KoWindow wnds;
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019;

        private const int MAX_PUSH_NUM = 40;

        /// <summary>
        /// TmClose_Elapsed stops and disposes this timer once countDown passes 30. The
        /// null-conditional calls there let the handler run without failing while the field is
        /// unset.
        /// </summary>
        private System.Timers.Timer tmClose;


        #region ?? ?? ??

        private const int VERTRES = 10;
        private const int LOGPIXELSY = 90;


        #endregion

        /// <kr> Veltetec.oTool.VideoParam class, ObjectVideoParam ??? ???? ??? ? Key ? ???? ? ??? ??? ???? ??? ??? </kr>
        public Veltetec.oTool.VideoParam videoParam;
        /// <summary>
        /// Hidden by TmClose_Elapsed when the tick count passes 30.
        /// </summary>
        public PictureBox picLoading;

        /// <summary>
        /// Gates ssss_chdisplay_value, which returns at once when this is false. When it is true,
        /// it turns on white balance R and B, saturation and hue as the defaults before the work
        /// mode and camera type refine them.
        /// </summary>
        private bool is_1200USBCamera = false;

        /// <summary>
        /// The code below handles values 0 to 16, not only those listed here. 0, 3 and 14–16 mean
        /// no channel row. Any value outside 0–16 falls to -1 in all three mappers and to the
        /// all-buttons branch of ssss_chdisplay_value.
        /// </summary>
        public int USBCamera1200WorkMode = 0;   //0: ??? 1: ???? ?? 2: ???? 3: ?? ?? 4: ???? UD 5: ???? LR



        #region IPCAM_??????


        /// <summary>
        /// Become the Min and Max of TeUVCGain. For IMX678, a Max of 16 or 14 also picks which gain
        /// text table is shown.
        /// </summary>
        private int MaxGain;
        private int MinGain;
        #endregion



        /// <summary>
        /// These fields and HUE are filled by ref from GetVideoParamsAll and copied into their
        /// track bars. Byte values are widened to int, so they range from 0 to 255 there.
        /// </summary>
        private byte GAMMA;
        private byte AUTOBLC;
        private byte BLCLEVEL;
        private byte AGCLEVEL;
        private int HUE;
        /// <summary>
        /// Zero leaves the anti-fog box unchecked; any nonzero value checks it.
        /// </summary>
        private byte ANTIFOG;

        private int G3MaxExpTime; // IPCAM?? MaxExpTime ??
        private int ExpTimeS; // IPCAM?? ExpTimeS ??
        /// <summary>
        /// Filled by GetVideoParamsAll, then overwritten by Item2 of GetBrightnessAreaForWifi
        /// before it becomes the brightness slider's Max.
        /// </summary>
        private byte MaxBrightness;

        /// <summary>
        /// The machine type that decides which controls are enabled, hidden or given special value
        /// tables while the panel is loaded.
        /// </summary>
        private DVS_MACHINE_TYPE Pttp_DVS_MACHINE_TYPE_select;

        /// <summary>
        /// Raised by one on each tick of tmClose; the loading picture is hidden on the tick that
        /// takes it to 31.
        /// </summary>
        public int countDown = 0;

        /// <summary>
        /// Static, so it is shared by every MainForm instance. ssss_chdisplay_value picks one of
        /// three button and picture layouts from it; any value other than 0, 1 or 2 leaves the
        /// current sizes and positions untouched.
        /// </summary>
        public static int IsImageMode = 0;  //0 --- only ????
                                            //1 --- ?? ????
                                            //2 --- ?? ????

        private void TmClose_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each tick counts up even after the limit, so a tick that is already queued when Stop
            // runs just increments again and repeats the hide, stop and dispose.
            this.countDown++;

            // Greater than 30 means the 31st tick is the first that hides the picture and shuts
            // the timer down.
            if (this.countDown > 30)
            {
                this.picLoading.Visible = false;
                tmClose?.Stop();
                tmClose?.Dispose();
            }
        }
        /// <summary>
        /// Reads all video parameters from the current server handle and loads them into the panel.
        /// For every control, the change handler is removed before the value is set and added back
        /// after, so loading the values does not run the handlers. The exception is brightness,
        /// whose value is set after its handler is reattached.
        /// </summary>
        private void mn1Screen_GetVideoParamsAll_void()
        {
            // Only the two USB 1200 variants and IMX678 show the exposure bar's table value in its
            // number box; every other type has it turned off.
            if ((Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP ||
                   Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network) ||
                Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
            {
                this.videoParam.TeExposure.ShowIs_numBox_DislayTableValue = true;
            }
            else
            {
                this.videoParam.TeExposure.ShowIs_numBox_DislayTableValue = false;
            }

            // Every value placed in the panel below comes from the fields this call fills by ref,
            // so it must run before the controls are touched. The connection details are taken
            // from the first teacher IP camera only.
            this.GetVideoParamsAll(this.mServerHandle,
                                                   ref this.isAec,
                                                   ref this.expValue,
                                                   ref this.wExpTimeMax,
                                                   ref this.isAwb,
                                                   ref this.wbR,
                                                   ref this.wbG,
                                                   ref this.wbB,
                                                   ref this.BRIGHTNESS,
                                                   ref this.MaxBrightness,
                                                   ref this.HUE,
                                                   ref this.CONTRAST,
                                                   ref this.SHARPNESS,
                                                   ref this.GAMMA,
                                                   ref this.SATURATION,
                                                   ref this.AUTOBLC,
                                                   ref this.BLCLEVEL,
                                                   ref this.ANTIFOG,
                                                   ref this.AGCLEVEL,
                                                   ref this.G3MaxExpTime,
                                                   ref this.ExpTimeS,
                                                   ref this.GAIN, this.mTeacherIPCam[0].DirectConnect, this.mTeacherIPCam[0].Wan_CameraIP);
            // Min and Max are set before Value, so the gain value is assigned against the new
            // range. GAIN is cast to int for the track bar.
            this.videoParam.TeUVCGain.TrackValueChaned -= new EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);
            this.videoParam.TeUVCGain.Min = this.MinGain;
            this.videoParam.TeUVCGain.Max = this.MaxGain;
            this.videoParam.TeUVCGain.Value = (int)this.GAIN;
            this.videoParam.TeUVCGain.TrackValueChaned += new EventHandler(this.videoParam_TeUVCGain_TrackValueChaned);

            if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
            {
                // For IMX678, a Max of neither 16 nor 14 leaves ValueTextDic as it was. Every
                // other type gets the general gain list.
                if (this.videoParam.TeUVCGain.Max == 16)
                {
                    this.videoParam.TeUVCGain.ValueTextDic = Veltetec.videoParam.CamParams.UVCGainListFor678_16;
                }
                else if (this.videoParam.TeUVCGain.Max == 14)
                {
                    this.videoParam.TeUVCGain.ValueTextDic = Veltetec.videoParam.CamParams.UVCGainListFor678_14;
                }
            }
            else
            {
                this.videoParam.TeUVCGain.ValueTextDic = Veltetec.videoParam.CamParams.UVCGainList;
            }
            // Removing the Click handler before adding it keeps a single subscription even when
            // the panel is loaded again and again. Removing a delegate that is not subscribed does
            // nothing.
            this.videoParam.LbBLCLEVEL.Click -= new EventHandler(this.videoParam_LbBLCLEVEL_Click);
            this.videoParam.LbBLCLEVEL.Click += new EventHandler(this.videoParam_LbBLCLEVEL_Click);
            this.videoParam.TeBLCLEVEL.TrackValueChaned -= new EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
            this.videoParam.TeBLCLEVEL.Value = (int)this.BLCLEVEL;
            this.videoParam.TeBLCLEVEL.TrackValueChaned += new EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);

            // Handler detached so setting Checked from the camera value does not run the anti-fog
            // change handler.
            this.videoParam.CkANTIFOG.CheckedChanged -= new EventHandler(this.videoParam_RdANTIFOG0_CheckedChanged);
            if (this.ANTIFOG == 0)
            {
                this.videoParam.CkANTIFOG.Checked = false;
            }
            else
            {
                this.videoParam.CkANTIFOG.Checked = true;
            }
            this.videoParam.CkANTIFOG.CheckedChanged += new EventHandler(this.videoParam_RdANTIFOG0_CheckedChanged);

            // The colour/black state is queried only for types other than G34K and the two USB
            // 1200 variants. For those three, the checkbox is hidden instead.
            if ((Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.G34K) 
                && (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200APP)
                && (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.USBCamer1200Network)
                )
            {
                ((CheckBox)this.videoParam.CK_ColorToBlack).CheckedChanged -= new EventHandler(this.CK_ColorToBlack_CheckedChanged);
                StringBuilder strData = new StringBuilder();
                StringBuilder RetstringData = new StringBuilder();

                strData.Length = 0;
                // Builds a get request to the selected camera's IP, with the camera user and
                // password taken from Login. Clearing Length first keeps the builder empty before
                // the append.
                strData.Append("http://" + this.Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=get&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));

                // The reply is passed to GetIPCam_ColorAndBlack with 2000 as its time limit. Only
                // a reply equal to "black", in any letter case, checks the box. An empty or any
                // other reply leaves it unchecked.
                this.GetIPCam_ColorAndBlack(strData, 2000, ref RetstringData);
                if (RetstringData.ToString().ToLower() == "black") ((CheckBox)this.videoParam.CK_ColorToBlack).Checked = true;
                else ((CheckBox)this.videoParam.CK_ColorToBlack).Checked = false;

                ((CheckBox)this.videoParam.CK_ColorToBlack).CheckedChanged += new EventHandler(this.CK_ColorToBlack_CheckedChanged);
            }
            else
            {
                ((Control)this.videoParam.CK_ColorToBlack).Visible = false;
            }

            this.videoParam.CkExposure.CheckedChanged -= new EventHandler(this.videoParam_CkExposure_CheckedChanged);
            // isAec of 0 checks the exposure box and disables the exposure bar. For G34K, the USB
            // 1200 variants and IMX678, it also disables gain. Brightness ends up enabled for
            // every type in this branch, because the assignment after the inner if runs regardless
            // of type.
            if (this.isAec == (byte)0)
            {
                this.videoParam.CkExposure.Checked = true;
                ((Control)this.videoParam.TeExposure).Enabled = false;
                if ((Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.G34K) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678))
                {
                    ((Control)this.videoParam.TeBrightness).Enabled = true;
                    ((Control)this.videoParam.TeUVCGain).Enabled = false;
                }

                    ((Control)this.videoParam.TeBrightness).Enabled = true;
            }
            else
            {
                // Any nonzero isAec unchecks the box and enables the exposure bar. For the four
                // listed types, gain is enabled. Brightness ends up disabled for every type, again
                // because of the assignment after the inner if.
                this.videoParam.CkExposure.Checked = false;
                ((Control)this.videoParam.TeExposure).Enabled = true;

                if ( (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.G34K) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network) || (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678))
                {
                    ((Control)this.videoParam.TeBrightness).Enabled = false;
                    ((Control)this.videoParam.TeUVCGain).Enabled = true;
                }
                    ((Control)this.videoParam.TeBrightness).Enabled = false;
            }
            this.videoParam.CkExposure.CheckedChanged += new EventHandler(this.videoParam_CkExposure_CheckedChanged);

            this.videoParam.TeExposure.TrackValueChaned -= new EventHandler(this.videoParam_TeExposure_TrackValueChaned);
            // expValue is cast to int for the bar while its handler is detached.
            this.videoParam.TeExposure.Value = (int)this.expValue;
            this.videoParam.TeExposure.TrackValueChaned += new EventHandler(this.videoParam_TeExposure_TrackValueChaned);

            this.videoParam.CkWb.CheckedChanged -= new EventHandler(this.videoParam_CkWb_CheckedChanged);
            // isAwb of 0 checks the white-balance box and disables the R, G and B bars; any other
            // value enables them. The chained assignment sets all three Enabled properties to the
            // same literal, and teBool only holds that value.
            if (this.isAwb == (byte)0)
            {
                this.videoParam.CkWb.Checked = true;
                var teA = this.videoParam.TeWBR;
                var teB = this.videoParam.TeWBG;
                var teBool = ((Control)this.videoParam.TeWBB).Enabled = ((Control)teB).Enabled = ((Control)teA).Enabled = false;
            }
            else
            {
                this.videoParam.CkWb.Checked = false;
                var teA = this.videoParam.TeWBR;
                var teB = this.videoParam.TeWBG;
                var teBool = ((Control)this.videoParam.TeWBB).Enabled = ((Control)teB).Enabled = ((Control)teA).Enabled = true;
            }
            this.videoParam.CkWb.CheckedChanged += new EventHandler(this.videoParam_CkWb_CheckedChanged);

            Console.WriteLine("test1111-11=" + isAwb.ToString());

            this.videoParam.TeWBR.TrackValueChaned -= new EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
            // The raw red value goes through mAWBUshortToInt before it reaches the bar; green and
            // blue take the same conversion below.
            int rint = mAWBUshortToInt(wbR);
            this.videoParam.TeWBR.Value = rint;
            this.videoParam.TeWBR.TrackValueChaned += new EventHandler(this.videoParam_TeWBR_IPCam_TrackValueChaned);
            ((Control)this.videoParam.TeWBR).Refresh();


            // The green bar and its label are hidden on every load, yet its value is still filled
            // below so it stays in step with the camera.
            Veltetec.oComponent.TrackEditBarEx trackBarEx = this.videoParam.TeWBG;
            var lbG = (Control)this.videoParam.LbG;
            var teBarX = ((Control)trackBarEx).Visible = lbG.Visible = false;
            this.videoParam.TeWBG.TrackValueChaned -= new EventHandler
        (this.videoParam_TeWBG_IPCam_TrackValueChaned);
            int gint = this.mAWBUshortToInt(this.wbG);
            this.videoParam.TeWBG.Value = gint;
            this.videoParam.TeWBG.TrackValueChaned += new EventHandler
        (this.videoParam_TeWBG_IPCam_TrackValueChaned);

            this.videoParam.TeWBB.TrackValueChaned -= new EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);
            int bint = this.mAWBUshortToInt(this.wbB);
            this.videoParam.TeWBB.Value = bint;
            this.videoParam.TeWBB.TrackValueChaned += new EventHandler(this.videoParam_TeWBB_IPCam_TrackValueChaned);

            this.videoParam.TeBrightness.TrackValueChaned -= new EventHandler(this.videoParam_TeBrightness_TrackValueChaned);
            // The brightness range comes from the player in the selected window, with 0 and 63
            // passed in. Item2 becomes the slider's Max. The byte cast wraps any value above 255
            // in the default unchecked context, so 300 would become 44.
            Tuple<int, int> tupleData = Veltetec.Glabal.GetBrightnessAreaForWifi(this.hw_Players[this.wnds.SelectedWindowIndex], 0, 63);
            this.MaxBrightness = (byte)tupleData.Item2;

            this.videoParam.TeBrightness.Max = (int)this.MaxBrightness;
            this.videoParam.TeBrightness.TrackValueChaned += new EventHandler(this.videoParam_TeBrightness_TrackValueChaned);

            // GetBrightnessKeyForWifi maps the raw BRIGHTNESS onto the slider scale using the new
            // Max. This assignment comes after the handler is reattached, so any TrackValueChaned
            // it raises reaches videoParam_TeBrightness_TrackValueChaned.
            this.videoParam.TeBrightness.Value = Veltetec.Glabal.GetBrightnessKeyForWifi(this.hw_Players[this.wnds.SelectedWindowIndex], this.BRIGHTNESS, this.MaxBrightness);

            // Contrast, saturation, sharpness, gamma and hue follow the same detach, assign,
            // reattach order. Byte fields are cast to int, and HUE is already an int.
            this.videoParam.TeContrast.TrackValueChaned -= new EventHandler(this.videoParam_TeContrast_TrackValueChaned);
            this.videoParam.TeContrast.Value = (int)this.CONTRAST;

            this.videoParam.TeContrast.TrackValueChaned += new EventHandler(this.videoParam_TeContrast_TrackValueChaned);

            this.videoParam.TeSaturation.TrackValueChaned -= new EventHandler(this.videoParam_TeSaturation_TrackValueChaned);
            this.videoParam.TeSaturation.Value = (int)this.SATURATION;

            this.videoParam.TeSaturation.TrackValueChaned += new EventHandler(this.videoParam_TeSaturation_TrackValueChaned);

            this.videoParam.TeSHARPNESS.TrackValueChaned -= new EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
            this.videoParam.TeSHARPNESS.Value = (int)this.SHARPNESS;

            this.videoParam.TeSHARPNESS.TrackValueChaned += new EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);

            this.videoParam.TeGamma.TrackValueChaned -= new EventHandler(this.videoParam_TeGamma_TrackValueChaned);
            this.videoParam.TeGamma.Value = (int)this.GAMMA;

            this.videoParam.TeGamma.TrackValueChaned += new EventHandler(this.videoParam_TeGamma_TrackValueChaned);

            this.videoParam.teHUE.TrackValueChaned -= new EventHandler(this.videoParam_TeHUE_TrackValueChaned);
            this.videoParam.teHUE.Value = this.HUE;

            this.videoParam.teHUE.TrackValueChaned += new EventHandler(this.videoParam_TeHUE_TrackValueChaned);
  

        }

        //??????? ?? ?? ??.
        private int s_workmode_toBF_RD_GDvalue()
        {
            // Maps the work mode to the code that ssss_chdisplay_value treats as checking the
            // first channel button. Modes 1, 2, 4, 5, 6, 9, 10 and 11 map to themselves; 7 and 8
            // map to 6, and 12 and 13 map to 12. Mode 0, mode 3, modes 14–16 and any unknown mode
            // give -1, which matches no case there. For example, mode 8 gives 6, which checks
            // ChRd1_BF_RD_GD.
            if (this.USBCamera1200WorkMode == 0)
                return -1; //'???? ????
            else if (this.USBCamera1200WorkMode == 1)
                return 1;
            else if (this.USBCamera1200WorkMode == 2)
                return 2;
            else if (this.USBCamera1200WorkMode == 3 || this.USBCamera1200WorkMode == 14 || this.USBCamera1200WorkMode == 15 || this.USBCamera1200WorkMode == 16)
                return -1;
            else if (this.USBCamera1200WorkMode == 4)
                return 4;
            else if (this.USBCamera1200WorkMode == 5)
                return 5;
            else if (this.USBCamera1200WorkMode == 6)
                return 6;
            else if (this.USBCamera1200WorkMode == 7)
                return 6;
            else if (this.USBCamera1200WorkMode == 8)
                return 6;
            else if (this.USBCamera1200WorkMode == 9)
                return 9;
            else if (this.USBCamera1200WorkMode == 10)
                return 10;
            else if (this.USBCamera1200WorkMode == 11)
                return 11;
            else if (this.USBCamera1200WorkMode == 12 || this.USBCamera1200WorkMode == 13)
                return 12;
            else
                return -1;// '????? ???? ???? ?????
        }

        //GNvalue ?? ??? ??
        private int s_workmode_toBF_GNvalue()
        {
            // Gives 7 for modes 1, 2 and 4–11, and 13 for modes 12 and 13. These are the two codes
            // ssss_chdisplay_value reads as checking the second channel button. Modes 0, 3, 14–16
            // and any other value give -1.
            if (this.USBCamera1200WorkMode == 0)
                return -1; //'???? ????
            else if (this.USBCamera1200WorkMode == 1)
                return 7;
            else if (this.USBCamera1200WorkMode == 2)
                return 7;
            else if (USBCamera1200WorkMode == 3 || this.USBCamera1200WorkMode == 14 || this.USBCamera1200WorkMode == 15 || this.USBCamera1200WorkMode == 16)
                return -1;
            else if (this.USBCamera1200WorkMode == 4)
                return 7;
            else if (this.USBCamera1200WorkMode == 5)
                return 7;
            else if (this.USBCamera1200WorkMode == 6)
                return 7;
            else if (this.USBCamera1200WorkMode == 7)
                return 7;
            else if (this.USBCamera1200WorkMode == 8)
                return 7;
            else if (this.USBCamera1200WorkMode == 9)
                return 7;
            else if (this.USBCamera1200WorkMode == 10)
                return 7;
            else if (this.USBCamera1200WorkMode == 11)
                return 7;
            else if (this.USBCamera1200WorkMode == 12 || this.USBCamera1200WorkMode == 13)
                return 13;
            else
                return -1;// '????? ???? ???? ?????
        }

        //?????? ?? ?? ??
        private int s_workmode_toDFvalue()
        {
            // Gives 8 for modes 1, 2 and 4–13, the code that ssss_chdisplay_value reads as
            // checking the third channel button. Modes 0, 3, 14–16 and any other value give -1.
            if (this.USBCamera1200WorkMode == 0)
                return -1; //'???? ????
            else if (this.USBCamera1200WorkMode == 1)
                return 8;
            else if (this.USBCamera1200WorkMode == 2)
                return 8;
            else if (this.USBCamera1200WorkMode == 3 || this.USBCamera1200WorkMode == 14 || this.USBCamera1200WorkMode == 15 || this.USBCamera1200WorkMode == 16)
                return -1;
            else if (this.USBCamera1200WorkMode == 4) //UD ??
                return 8;
            else if (this.USBCamera1200WorkMode == 5) //LR ??
                return 8;
            else if (this.USBCamera1200WorkMode == 6)
                return 8;
            else if (this.USBCamera1200WorkMode == 7)
                return 8;
            else if (this.USBCamera1200WorkMode == 8)
                return 8;
            else if (this.USBCamera1200WorkMode == 9)
                return 8;
            else if (this.USBCamera1200WorkMode == 10)
                return 8;
            else if (this.USBCamera1200WorkMode == 11)
                return 8;
            else if (this.USBCamera1200WorkMode == 12 || this.USBCamera1200WorkMode == 13)
                return 8;
            else
                return -1;// '????? ???? ???? ?????
        }

        /// <summary>
        /// Lays out the three channel buttons and their pictures for the current IsImageMode. It
        /// then works out a visibility flag for each group of controls from the work mode, the
        /// channel code in selectedCam.Pan.Val and the camera's ExpType, and applies all the flags
        /// at the end. Later ExpType checks override earlier ones, so their order decides the final
        /// layout flag.
        /// </summary>
        private void ssss_chdisplay_value()
        {
            // Nothing is resized or shown for cameras other than the 1200 USB camera.
            if (!is_1200USBCamera) return;

            // Each flag stands for one label-and-control group and is applied in one block at the
            // end.
            bool layout = false;
            bool rdGD = false, rdGN = false, wb = false, wbR = false, wbB = false, teSaturation = false, lblHUE = false, rdDF = false;

            // Mode 2 is the largest layout: button width 20 and a 320×35 panel. Each picture sits
            // 25 past its button, and the next button sits 10 past that picture. With the first
            // button at X = x, the pictures start at x+25, x+150 and x+245. The last one ends at
            // x+279, inside the panel.
            if (IsImageMode == 2)
            {
                int DefaultBaseCheckButtonWidth;

                {
                    // The chained assignment gives all three buttons, and the local, the same
                    // width of 20.
                    DefaultBaseCheckButtonWidth = videoParam.ChRd3_DF.DefaultCheckButtonWidth = videoParam.ChRd2_BF_GN.DefaultCheckButtonWidth = videoParam.ChRd1_BF_RD_GD.DefaultCheckButtonWidth = 20;
                    this.videoParam.PlChRd1_BF_RD_GD.Size = new Size(320, 35);

                    videoParam.ChRd1_BF_RD_GD.Location = new Point(videoParam.ChRd1_BF_RD_GD.Location.X, 5);
                    this.videoParam.pictureBox1.Location = new Point(videoParam.ChRd1_BF_RD_GD.Location.X + 25, 4);
                    this.videoParam.pictureBox1.Size = new Size(90, 35);
                    // Each picture is brought to the front so it is drawn over its neighbouring
                    // button.
                    this.videoParam.pictureBox1.BringToFront();

                    this.videoParam.ChRd2_BF_GN.Location = new Point(this.videoParam.pictureBox1.Location.X + this.videoParam.pictureBox1.Width + 10, 5);
                    this.videoParam.pictureBox2.Location = new Point(videoParam.ChRd2_BF_GN.Location.X + 25, 4);
                    this.videoParam.pictureBox2.Size = new Size(60, 35);
                    this.videoParam.pictureBox2.BringToFront();

                    this.videoParam.ChRd3_DF.Location = new Point(this.videoParam.pictureBox2.Location.X + this.videoParam.pictureBox2.Width + 10, 5);
                    this.videoParam.pictureBox3.Location = new Point(videoParam.ChRd3_DF.Location.X + 25, 4);
                    this.videoParam.pictureBox3.Size = new Size(34, 35);
                    this.videoParam.pictureBox3.BringToFront();
                }
            }
            else if (IsImageMode == 1)
            {
                {
                    
                    // Mode 1 uses width 14 and a 245×28 panel, with pictures 20 past their
                    // buttons. With the first button at x, the buttons land at x, x+90 and x+160,
                    // and the last picture ends at x+203.
                    int DefaultBaseCheckButtonWidth; //?????? ??? ???
                    DefaultBaseCheckButtonWidth = 14;
                    this.videoParam.PlChRd1_BF_RD_GD.Size = new Size(245, 28);

                    videoParam.ChRd3_DF.DefaultCheckButtonWidth = videoParam.ChRd2_BF_GN.DefaultCheckButtonWidth = videoParam.ChRd1_BF_RD_GD.DefaultCheckButtonWidth = DefaultBaseCheckButtonWidth; 
                    videoParam.ChRd1_BF_RD_GD.Location = new Point(videoParam.ChRd1_BF_RD_GD.Location.X, 5);
                    this.videoParam.pictureBox1.Location = new Point(videoParam.ChRd1_BF_RD_GD.Location.X + 20, 5);
                    this.videoParam.pictureBox1.Size = new Size(60, 25);
                    this.videoParam.pictureBox1.BringToFront();

                    this.videoParam.ChRd2_BF_GN.Location = new Point(this.videoParam.pictureBox1.Location.X + this.videoParam.pictureBox1.Width + 10, 5);
                    this.videoParam.pictureBox2.Location = new Point(videoParam.ChRd2_BF_GN.Location.X + 20, 5);
                    this.videoParam.pictureBox2.Size = new Size(40, 25);
                    this.videoParam.pictureBox2.BringToFront();

                    this.videoParam.ChRd3_DF.Location = new Point(this.videoParam.pictureBox2.Location.X + this.videoParam.pictureBox2.Width + 10, 5);
                    this.videoParam.pictureBox3.Location = new Point(videoParam.ChRd3_DF.Location.X + 20, 5);
                    this.videoParam.pictureBox3.Size = new Size(23, 25);
                    this.videoParam.pictureBox3.BringToFront();
                }
            }
            else if (IsImageMode == 0)
            {
                // Mode 0 is the smallest layout: width 13 and a 205×25 panel. Buttons sit at Y 8
                // and pictures at Y 5, with pictures 15 past their buttons. Buttons land at x,
                // x+80 and x+140, and the last picture ends at x+174.
                int DefaultBaseCheckButtonWidth;
                DefaultBaseCheckButtonWidth = 13;
                this.videoParam.PlChRd1_BF_RD_GD.Size = new Size(205, 25);
                {
                    videoParam.ChRd3_DF.DefaultCheckButtonWidth = videoParam.ChRd2_BF_GN.DefaultCheckButtonWidth = videoParam.ChRd1_BF_RD_GD.DefaultCheckButtonWidth = DefaultBaseCheckButtonWidth; 
                    videoParam.ChRd1_BF_RD_GD.Location = new Point(videoParam.ChRd1_BF_RD_GD.Location.X, 8);
                    this.videoParam.pictureBox1.Location = new Point(videoParam.ChRd1_BF_RD_GD.Location.X + 15, 5);
                    this.videoParam.pictureBox1.Size = new Size(55, 25);
                    this.videoParam.pictureBox1.BringToFront();

                    this.videoParam.ChRd2_BF_GN.Location = new Point(this.videoParam.pictureBox1.Location.X + this.videoParam.pictureBox1.Width + 10, 8);
                    this.videoParam.pictureBox2.Location = new Point(videoParam.ChRd2_BF_GN.Location.X + 15, 5);
                    this.videoParam.pictureBox2.Size = new Size(35, 25);
                    this.videoParam.pictureBox2.BringToFront();

                    this.videoParam.ChRd3_DF.Location = new Point(this.videoParam.pictureBox2.Location.X + this.videoParam.pictureBox2.Width + 10, 8);
                    this.videoParam.pictureBox3.Location = new Point(videoParam.ChRd3_DF.Location.X + 15, 5);
                    this.videoParam.pictureBox3.Size = new Size(19, 25);
                    this.videoParam.pictureBox3.BringToFront();
                }
            }




            // The flags are reset here, so only the checks below decide the final visibility.
            layout = false;
            rdGD = false;
            rdGN = false;
            wb = false;
            wbR = false;
            wbB = false;
            teSaturation = false;
            lblHUE = false;
            rdDF = false;

            if (is_1200USBCamera)
            {
                layout = true;
                wb = true;
                wbR = true;
                wbB = true;
                teSaturation = true;
                lblHUE = true;
            }

            // Modes 0, 3 and 14–16 are the modes every mapper sends to -1. The channel row, all
            // three buttons and the R/B channel label are hidden for them.
            if (this.USBCamera1200WorkMode == 0 || this.USBCamera1200WorkMode == 3 || this.USBCamera1200WorkMode == 14 || this.USBCamera1200WorkMode == 15 || this.USBCamera1200WorkMode == 16)
            {
                layout = false;
                rdGD = false;
                rdGN = false;
                rdDF = false;
                this.videoParam.lbRBChannel.Visible = false;
            }
            else if (this.USBCamera1200WorkMode == 1 || this.USBCamera1200WorkMode == 2 || this.USBCamera1200WorkMode == 4 || this.USBCamera1200WorkMode == 5 || this.USBCamera1200WorkMode == 9 || this.USBCamera1200WorkMode == 10 || this.USBCamera1200WorkMode == 11 || this.USBCamera1200WorkMode == 12 || this.USBCamera1200WorkMode == 13)
            {
                // For modes 1, 2, 4, 5 and 9–13, the row's top margins are cut to 1 and only the
                // first two buttons are shown.
                this.videoParam.LbChRd1_BF_RD_GD.Margin = new Padding(this.videoParam.LbChRd1_BF_RD_GD.Margin.Left, 1, this.videoParam.LbChRd1_BF_RD_GD.Margin.Right, 1);
                this.videoParam.PlChRd1_BF_RD_GD.Margin = new Padding(this.videoParam.PlChRd1_BF_RD_GD.Margin.Left, 1, this.videoParam.PlChRd1_BF_RD_GD.Margin.Right, this.videoParam.PlChRd1_BF_RD_GD.Margin.Bottom);

                layout = true;
                rdGD = true;
                rdGN = true;
                rdDF = false;
            }
            else
            {
                // Modes 6, 7 and 8, and any value not caught above, show all three buttons with
                // the same margins.
                this.videoParam.LbChRd1_BF_RD_GD.Margin = new Padding(this.videoParam.LbChRd1_BF_RD_GD.Margin.Left, 1, this.videoParam.LbChRd1_BF_RD_GD.Margin.Right, 1);
                this.videoParam.PlChRd1_BF_RD_GD.Margin = new Padding(this.videoParam.PlChRd1_BF_RD_GD.Margin.Left, 1, this.videoParam.PlChRd1_BF_RD_GD.Margin.Right, this.videoParam.PlChRd1_BF_RD_GD.Margin.Bottom);

                layout = true;
                rdGD = true;
                rdGN = true;
                rdDF = true;
            }

            // Without a selected camera, nothing is applied. The layout sizes, margins and the
            // label hidden above stay as they are, and the visibility flags are dropped.
            if (this.selectedCam == null) return;

            this.selectedCam.Aperture.Val = 0x0006EA32;
            // Pan.Val holds one of the mapper codes and decides which channel button is checked. A
            // code in no case, such as -1, 0 or 3, checks nothing and leaves the white-balance
            // flag as set earlier.
            int BF_RD_GDValue = this.selectedCam.Pan.Val;
            switch (BF_RD_GDValue)
            {
                case 1:
                case 2:
                case 4:
                case 5:
                case 6:
                case 9:
                case 10:
                case 11:
                case 12:
                    this.videoParam.ChRd1_BF_RD_GD.Checked = true;
                    this.videoParam.lbRBChannel.Visible = false;
                    wb = true;
                    break;
                case 7:
                case 13:
                    this.videoParam.ChRd2_BF_GN.Checked = true;
                    this.videoParam.lbRBChannel.Visible = false;
                    wb = true;
                    break;
                // Code 8 checks the third button. For network USB 1200 and IMX412_2 it shows the
                // R/B channel label and hides the white-balance box. Other types do the reverse.
                case 8:
                    this.videoParam.ChRd3_DF.Checked = true;
                    if (selectedCam != null && (selectedCam.ExpType == DVS_MACHINE_TYPE.USBCamer1200Network || selectedCam.ExpType == DVS_MACHINE_TYPE.IMX412_2))
                    {
                        this.videoParam.lbRBChannel.Visible = true;
                        wb = false;
                    }
                    else
                    {
                        wb = true;
                        this.videoParam.lbRBChannel.Visible = false;
                    }
                    break;
            }


            // ?? ?? ??? ???? cam ???? ???? ??? ???? ????? ?????.
            if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
            {
                layout = false;
                wb = false;
                wbR = false;
                wbB = false;
                teSaturation = false;
                lblHUE = false;
            }
            else if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX482_1)  //4K
            {
                layout = false;
            }

            // For network USB 1200 and IMX412_2, the row is shown exactly in modes 1, 2 and 4–13,
            // overriding the mode block above.
            if (selectedCam.ExpType == DVS_MACHINE_TYPE.USBCamer1200Network || selectedCam.ExpType == DVS_MACHINE_TYPE.IMX412_2)
            {
                if (this.USBCamera1200WorkMode == 1 || this.USBCamera1200WorkMode == 2 || this.USBCamera1200WorkMode == 4 || this.USBCamera1200WorkMode == 5 || this.USBCamera1200WorkMode == 6 || this.USBCamera1200WorkMode == 7 ||
                    this.USBCamera1200WorkMode == 8 || this.USBCamera1200WorkMode == 9 || this.USBCamera1200WorkMode == 10 || this.USBCamera1200WorkMode == 11 || this.USBCamera1200WorkMode == 12 || this.USBCamera1200WorkMode == 13)
                {
                    layout = true;
                }
                else
                {
                    layout = false;
                }
            }

            // For IMX147 types, the row is shown in modes 1, 2 and 4–11; modes 12 and 13 hide it.
            if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX147_1 || selectedCam.ExpType == DVS_MACHINE_TYPE.IMX147_2)
            {
                if (this.USBCamera1200WorkMode == 1 || this.USBCamera1200WorkMode == 2 || this.USBCamera1200WorkMode == 4 || this.USBCamera1200WorkMode == 5 || this.USBCamera1200WorkMode == 6 || this.USBCamera1200WorkMode == 7 ||
                    this.USBCamera1200WorkMode == 8 || this.USBCamera1200WorkMode == 9 || this.USBCamera1200WorkMode == 10 || this.USBCamera1200WorkMode == 11)
                {
                    layout = true;
                }
                else
                {
                    layout = false;
                }
            }
            // For IMX482_1, only modes 4 and 5 show the row, overriding the unconditional hide
            // above.
            if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX482_1)
            {
                if (this.USBCamera1200WorkMode == 4 || this.USBCamera1200WorkMode == 5)
                {
                    layout = true;
                }
                else
                {
                    layout = false;
                }

            }

            // The IMX174 types and IMX678 always end with the row hidden, since these checks come
            // last.
            if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1 || selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_Fps30)
            {
                layout = false;
            }

            if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678)
            {
                layout = false;
            }

            // The row's label and panel share one flag. The button flags come only from the
            // work-mode block, so buttons inside a hidden panel can still be marked visible.
            this.videoParam.LbChRd1_BF_RD_GD.Visible = layout;
            this.videoParam.PlChRd1_BF_RD_GD.Visible = layout;

            this.videoParam.CkWb.Visible = wb;

            // Each channel button and its picture share one flag, so a picture is never shown
            // without its button.
            this.videoParam.ChRd1_BF_RD_GD.Visible = rdGD;
            this.videoParam.pictureBox1.Visible = rdGD;

            this.videoParam.ChRd2_BF_GN.Visible = rdGN;
            this.videoParam.pictureBox2.Visible = rdGN;

            this.videoParam.ChRd3_DF.Visible = rdDF;
            this.videoParam.pictureBox3.Visible = rdDF;

            // Red and blue bars follow the 1200-camera default unless IMX174_1 cleared them. Green
            // was hidden when the panel was loaded.
            this.videoParam.LbR.Visible = wbR;
            this.videoParam.TeWBR.Visible = wbR;

            this.videoParam.LbB.Visible = wbB;
            this.videoParam.TeWBB.Visible = wbB;

            // Saturation and hue, each with its label, are shown for the 1200 camera and hidden
            // only for IMX174_1.
            this.videoParam.LbteSaturation.Visible = teSaturation;
            this.videoParam.TeSaturation.Visible = teSaturation;

            this.videoParam.lbHUE.Visible = lblHUE;
            this.videoParam.teHUE.Visible = lblHUE;

        }
    }
}
