/*
 * Handles the annotation toolbox buttons on the MultipleScreen drawing surface, and drives a Wi-Fi
 * camera over HTTP. WifiCamreaGetVideoPaam fetches the camera's input.json, rewrites the
 * resolution labels, and copies each known control's value, max and min into WiFiCameraFormats and
 * wifiCameraVideoParm[0]. ResolutionsToUI and WifiCamreaVideoPaamToUI copy that shared state into
 * the combo box and sliders, so they must run after it has been filled. WifiCameraSetVideoParam
 * sends one control change back through GetInfo, which turns every failure into an empty string.
 * OpenWiFiCameraVideoSource swaps the selected window's player to a new AForge source, sizes the
 * zoom controls from the frame size and restarts the refresh thread; CloseWiFiCameraVideoSource
 * only stops that player.
 */
using AForge.Controls;
using AForge.Video;
using System;
using WindowStage = Veltetec.oComponent.WindowStage;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using Newtonsoft.Json;
using System.IO;
using System.Collections.Generic;
using UtilJson;
using Newtonsoft.Json.Linq;
using Veltetec.oTool;
using System.Net.NetworkInformation;
using OpenCvSharp;
using OpenCvSharp.Internal;
using Size = OpenCvSharp.Size;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using static csPublish.HHSDK;
using System.Management;
using System.Net.Sockets;
using System.Net.Http;
using AxKoDrawLib;

namespace Veltetec {
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm {

        /// <summary>
        /// Leaves pass-through mode by setting mouse state 0 and deselecting the penetrate button.
        /// It then puts the surface into edit mode with UD_REALITY_CURSOR as the entity type.
        /// </summary>
        private void m_ToolBoxFormfulldrawTool1BtYingYuangbi_Click(object sender, EventArgs e) {
            CloseOtherForm();
            MultipleScreen.KoSetMouseState(0);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;

            MultipleScreen.KoSetFunctionMode((int)WindowsFunction.UDOT_EDIT);
            MultipleScreen.KoSetEntityType((int)ObjsType.UD_REALITY_CURSOR);
        }

        /// <summary>
        /// Does the same reset as the cursor button, but selects UD_LINE as the entity type. It
        /// also writes UO_SELECT into the line-type slot of the UK_OPTION parameter group.
        /// </summary>
        private void m_ToolBoxFormfulldrawTool1Btzhixian_Click(object sender, EventArgs e) {
            CloseOtherForm();
            MultipleScreen.KoSetMouseState(0);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;
            MultipleScreen.KoSetFunctionMode((int)WindowsFunction.UDOT_EDIT);
            MultipleScreen.KoSetEntityType((int)ObjsType.UD_LINE);
            int dwUDot = (int)KODataIndex.UKou_ELineType;
            MultipleScreen.KoSetParam((int)KODataIndex.UK_OPTION, dwUDot, (int)UOption.UO_SELECT);
        }

        #region 批注栏

        /// <summary>
        /// Enters pass-through mode with mouse state 1. This is the value that the drawing-tool
        /// handlers reset to 0.
        /// </summary>
        private void m_ToolBoxFormbtPenetrate_Click(object sender, EventArgs e) {
            FindControl(m_ToolBoxForm.fulldrawTool1);
            m_ToolBoxForm.btPenetrate.Selected = true;
            MultipleScreen.KoSetMouseState(1);
        }

        /// <summary>
        /// Ends an annotation session. It clears the surface and the two local collections, hides
        /// the toolbox and its child forms, and returns the window to the win stage.
        /// </summary>
        private void m_ToolBoxFormbtExit_Click(object sender, EventArgs e) {
            // Entities, status and tags are cleared on the surface itself before the local lists
            // are emptied, so the surface and the lists end up empty together.
            MultipleScreen.KoEntityOperate((int)OperatePara.PARA_DELETE_ALL, 0);
            tbResult.Text = "";
            MultipleScreen.KoResetStatus();
            MultipleScreen.KoDeleteAllTag();

            MultipleScreen_output1.Clear();
            MultipleScreen_delSave1.Clear();
            m_ToolBoxForm.Visible = false;

            // Either child form may never have been opened, so each one is closed only if it
            // exists.
            if (shapeform != null)
                shapeform.Close();
            if (colorform != null)
                colorform.Close();
            if (WindowStage != WindowStage.win)
                WindowStage = WindowStage.win;
            Visible = true;
            // Calls the drag button's click handler directly, passing the button's handle as
            // sender and no event args.
            DocfulldrawTool2BtDrag_Click(btDrag.Handle, null);
        }

        /// <summary>
        /// Mirrors the checkbox into the surface: checked gives mouse state 1, unchecked gives 0.
        /// </summary>
        private void m_ToolBoxFormbtPenetrate_CheckedChanged(object sender, EventArgs e) {
            if (m_ToolBoxForm.ckPenetrate.Checked) {
                MultipleScreen.KoSetMouseState(1);
            }
            else {
                MultipleScreen.KoSetMouseState(0);
            }
        }
        #endregion

        /// <summary>
        /// Performs a blocking HTTP GET and returns the body decoded as UTF-8. It returns "" on any
        /// failure, so a caller cannot tell a failed request from an empty response.
        /// </summary>
        public string GetInfo(string url) {
            string s = "";
            try {
                Uri uri = new Uri(url);
                // Called before every request, not once at startup.
                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                // The timeout covers getting the response, so an unreachable camera costs about 3
                // s per call. It costs about 6 s when WifiCamreaGetVideoPaam retries.
                request.Timeout = 3000;
                HttpWebResponse wp = (HttpWebResponse)request.GetResponse();
                System.IO.Stream stream = wp.GetResponseStream();
                // The body is decoded as UTF-8 whatever charset the response declares.
                StreamReader streReader = new StreamReader(stream, System.Text.Encoding.UTF8);
                s = streReader.ReadToEnd();
            }
            catch (Exception) {
                // GetResponse throws WebException for timeouts and for error status codes. These
                // are caught like any other exception, and s is still "" here.
                return s;
            }

            return s;
        }

        /// <summary>
        /// Returns the text between the first match of startstr and the next match of endstr after
        /// it. Neither marker is included in the result.
        /// </summary>
        public static string MidStrEx_New(string sourse, string startstr, string endstr) {

            // Both markers are inserted as regex fragments, not literals, so characters such as
            // '.', '?' or '(' act as regex syntax. The lazy match stops at the nearest end marker.
            // For example, "id=42;x=7;" with "id=" and ";" yields "42".
            System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex("(?<=(" + startstr + "))[.\\s\\S]*?(?=(" + endstr + "))", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline);
            // When nothing matches, Match.Value is "", so a missing marker gives an empty string
            // rather than an exception.
            return rg.Match(sourse).Value;

        }

        /// <summary>
        /// Reads the camera's format list and control table from port 18080, and stores them in
        /// WiFiCameraFormats and wifiCameraVideoParm[0] for the UI methods.
        /// </summary>
        private void WifiCamreaGetVideoPaam() {
            string CameraSearch = "http://" + Select_WiFiCamera_IP + ":18080/input.json";
            string p = GetInfo(CameraSearch);
            // An empty result is retried once before giving up.
            if (p == "")
                p = GetInfo(CameraSearch);
            // On a second failure the method returns early, and the previously stored formats and
            // parameters stay as they were.
            if (p == "")
                return;
            string strControls = p;

            UtilJson.Root root = JsonConvert.DeserializeObject<UtilJson.Root>(strControls);
            WiFiCameraFormats = root.formats;
            List<ControlsItem> controls = root.controls;
            // Only the first format's ten resolution slots are rewritten. Every 'x' becomes '×',
            // so "1280x720" is shown as "1280×720" in the combo box that ResolutionsToUI fills.
            if (WiFiCameraFormats[0] != null) {
                if (WiFiCameraFormats[0].resolutions.Res0 != null)
                    WiFiCameraFormats[0].resolutions.Res0
                        = WiFiCameraFormats[0].resolutions.Res0.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res1 != null)
                    WiFiCameraFormats[0].resolutions.Res1
                = WiFiCameraFormats[0].resolutions.Res1.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res2 != null)
                    WiFiCameraFormats[0].resolutions.Res2
                = WiFiCameraFormats[0].resolutions.Res2.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res3 != null)
                    WiFiCameraFormats[0].resolutions.Res3
                = WiFiCameraFormats[0].resolutions.Res3.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res4 != null)
                    WiFiCameraFormats[0].resolutions.Res4
                = WiFiCameraFormats[0].resolutions.Res4.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res5 != null)
                    WiFiCameraFormats[0].resolutions.Res5
                = WiFiCameraFormats[0].resolutions.Res5.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res6 != null)
                    WiFiCameraFormats[0].resolutions.Res6
                = WiFiCameraFormats[0].resolutions.Res6.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res7 != null)
                    WiFiCameraFormats[0].resolutions.Res7
                = WiFiCameraFormats[0].resolutions.Res7.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res8 != null)
                    WiFiCameraFormats[0].resolutions.Res8
                = WiFiCameraFormats[0].resolutions.Res8.Replace("x", "×");
                if (WiFiCameraFormats[0].resolutions.Res9 != null)
                    WiFiCameraFormats[0].resolutions.Res9
                = WiFiCameraFormats[0].resolutions.Res9.Replace("x", "×");

            }

            // Names must match exactly, including case, and any control with another name is
            // ignored. int.Parse throws on a non-integer or null field; the exception leaves this
            // method with the earlier controls already written.
            foreach (ControlsItem item in controls) {

                if (item.name == "Brightness") {
                    wifiCameraVideoParm[0].Brightness = int.Parse(item.value);
                    wifiCameraVideoParm[0].BrightnessMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].BrightnessMin = int.Parse(item.min);
                }

                else if (item.name == "Contrast") {
                    wifiCameraVideoParm[0].Contrast = int.Parse(item.value);
                    wifiCameraVideoParm[0].ContrastMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].ContrastMin = int.Parse(item.min);
                }

                else if (item.name == "Saturation") {
                    wifiCameraVideoParm[0].Saturation = int.Parse(item.value);
                    wifiCameraVideoParm[0].SaturationMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].SaturationMin = int.Parse(item.min);
                }

                else if (item.name == "White Balance Temperature, Auto") {
                    // The white-balance auto switch is stored in the WhiteBalanceTemperature
                    // fields. WifiCamreaVideoPaamToUI enables the R and B sliders only when it is
                    // 0.
                    wifiCameraVideoParm[0].WhiteBalanceTemperature = int.Parse(item.value);
                    wifiCameraVideoParm[0].WhiteBalanceTemperatureMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].WhiteBalanceTemperatureMin = int.Parse(item.min);
                }

                else if (item.name == "Gamma") {
                    wifiCameraVideoParm[0].Gamma = int.Parse(item.value);
                    wifiCameraVideoParm[0].GammaMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].GammaMin = int.Parse(item.min);
                }

                else if (item.name == "Gain") {
                    wifiCameraVideoParm[0].Gain = int.Parse(item.value);
                    wifiCameraVideoParm[0].GainMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].GainMin = int.Parse(item.min);
                }

                else if (item.name == "Power Line Frequency") {
                    wifiCameraVideoParm[0].PowerLineFrequency = int.Parse(item.value);
                    wifiCameraVideoParm[0].PowerLineFrequencyMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].PowerLineFrequencyMin = int.Parse(item.min);
                }

                else if (item.name == "Sharpness") {
                    wifiCameraVideoParm[0].Sharpness = int.Parse(item.value);
                    wifiCameraVideoParm[0].SharpnessMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].SharpnessMin = int.Parse(item.min);
                }

                else if (item.name == "Backlight Compensation") {
                    wifiCameraVideoParm[0].BacklightCompensation = int.Parse(item.value);
                    wifiCameraVideoParm[0].BacklightCompensationMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].BacklightCompensationMin = int.Parse(item.min);
                }

                else if (item.name == "Exposure, Auto") {
                    // The exposure auto setting is stored in Exposure. The UI enables the exposure
                    // slider, and disables the brightness slider, only when it is 1.
                    wifiCameraVideoParm[0].Exposure = int.Parse(item.value);
                    wifiCameraVideoParm[0].ExposureMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].ExposureMin = int.Parse(item.min);
                }

                else if (item.name == "Pan (Absolute)") {
                    // The value is divided by 3600 with integer truncation toward zero, while max
                    // and min stay in raw units. For example, 36000 becomes 10 and -5400 becomes
                    // -1.
                    wifiCameraVideoParm[0].Pan = int.Parse(item.value) / 3600;
                    wifiCameraVideoParm[0].PanMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].PanMin = int.Parse(item.min);
                }

                else if (item.name == "Tilt (Absolute)") {
                    // The same integer division by 3600 as Pan; max and min are stored unscaled.
                    wifiCameraVideoParm[0].Tilt = int.Parse(item.value) / 3600;
                    wifiCameraVideoParm[0].TiltMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].TiltMin = int.Parse(item.min);
                }

                else if (item.name == "Iris, Absolute") {
                    // Only the value is multiplied by VERTRES; max and min are stored as received.
                    wifiCameraVideoParm[0].Iris = int.Parse(item.value) * VERTRES;
                    wifiCameraVideoParm[0].IrisMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].IrisMin = int.Parse(item.min);
                }

                else if (item.name == "Rotate") {
                    // The camera's "Rotate" control is stored in the Roll fields.
                    wifiCameraVideoParm[0].Roll = int.Parse(item.value);
                    wifiCameraVideoParm[0].RollMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].RollMin = int.Parse(item.min);
                }

                else if (item.name == "Hue") {
                    wifiCameraVideoParm[0].Hue = int.Parse(item.value);
                    wifiCameraVideoParm[0].HueMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].HueMin = int.Parse(item.min);
                }

            }
        }

        /// <summary>
        /// Sends one control change to the camera's command endpoint on port 8196. The response is
        /// ignored, and any failure is swallowed by GetInfo.
        /// </summary>
        private void WifiCameraSetVideoParam(int id, int value) {
            // Values for these two ids are multiplied by 3600, the same factor that Pan and Tilt
            // are divided by when read. For example, 10 is sent as 36000.
            if (id == 10094856 || id == 10094857)
                value *= 3600;

            // id and value are integers, so they are concatenated as plain decimal digits and need
            // no URL escaping.
            string CameraSearch = "http://" + Select_WiFiCamera_IP + ":8196/?action=command_ng&dest=0&plugin=0&id=" + id + "&group=1&value=" + value;
            GetInfo(CameraSearch);
        }

        /// <summary>
        /// Fills cbPreRes from the first format's resolution slots and shows the adjustment page.
        /// It needs WifiCamreaGetVideoPaam to have filled WiFiCameraFormats.
        /// </summary>
        private void ResolutionsToUI() {
            // Clearing first keeps repeated calls from adding the list twice.
            cbPreRes.Items.Clear();
            if (WiFiCameraFormats[0].resolutions.Res0 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res0);
            if (WiFiCameraFormats[0].resolutions.Res1 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res1);
            if (WiFiCameraFormats[0].resolutions.Res2 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res2);
            if (WiFiCameraFormats[0].resolutions.Res3 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res3);
            if (WiFiCameraFormats[0].resolutions.Res4 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res4);
            if (WiFiCameraFormats[0].resolutions.Res5 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res5);
            if (WiFiCameraFormats[0].resolutions.Res6 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res6);
            if (WiFiCameraFormats[0].resolutions.Res7 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res7);
            if (WiFiCameraFormats[0].resolutions.Res8 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res8);
            if (WiFiCameraFormats[0].resolutions.Res9 != null)
                cbPreRes.Items.Add(WiFiCameraFormats[0].resolutions.Res9);
            // currentResolution is used directly as the combo index. It points at the right entry
            // only while every slot before the current one is non-null. A non-numeric value throws
            // FormatException, and an index past the item count throws
            // ArgumentOutOfRangeException.
            cbPreRes.SelectedIndex = int.Parse(WiFiCameraFormats[0].currentResolution);
            videoPageAdj.BringToFront();
            videoPageAdj.Visible = true;
        }

        /// <summary>
        /// Copies wifiCameraVideoParm[0] into the video parameter panel. Each slider's handler is
        /// detached while its range and value are set, then reattached, so loading values does not
        /// invoke those handlers.
        /// </summary>
        private void WifiCamreaVideoPaamToUI() {
            videoParam.TeBrightness.TrackValueChaned -= new EventHandler(videoParam_TeBrightness_TrackValueChaned);
            // The brightness slider is driven by the Gain fields, not the Brightness fields.
            videoParam.TeBrightness.Max = wifiCameraVideoParm[0].GainMax;
            videoParam.TeBrightness.Min = wifiCameraVideoParm[0].GainMin;
            videoParam.TeBrightness.Value = wifiCameraVideoParm[0].Gain;
            videoParam.TeBrightness.TrackValueChaned += new EventHandler(videoParam_TeBrightness_TrackValueChaned);

            videoParam.CkExposure.CheckedChanged -= new EventHandler(videoParam_CkExposure_CheckedChanged);
            // Exposure 1 gives an unchecked auto box, an enabled exposure slider and a disabled
            // brightness slider. Any other value gives the reverse.
            if (wifiCameraVideoParm[0].Exposure == 1) {
                videoParam.CkExposure.Checked = false;
                videoParam.TeExposure.Enabled = true;
                videoParam.TeBrightness.Enabled = false;
            }
            else {
                videoParam.CkExposure.Checked = true;
                videoParam.TeExposure.Enabled = false;
                videoParam.TeBrightness.Enabled = true;
            }
            videoParam.CkExposure.CheckedChanged += new EventHandler(videoParam_CkExposure_CheckedChanged);

            videoParam.TeExposure.TrackValueChaned -= new EventHandler(videoParam_TeExposure_TrackValueChaned);
            // The TeExp fields are not written by WifiCamreaGetVideoPaam, so this slider shows
            // whatever those fields already held.
            videoParam.TeExposure.Min = wifiCameraVideoParm[0].TeExpMin;
            videoParam.TeExposure.Max = wifiCameraVideoParm[0].TeExpMax;
            videoParam.TeExposure.Value = wifiCameraVideoParm[0].TeExp;
            videoParam.TeExposure.TrackValueChaned += new EventHandler(videoParam_TeExposure_TrackValueChaned);

            videoParam.CkWb.CheckedChanged -= new EventHandler(videoParam_CkWb_CheckedChanged);
            // White balance 0 unchecks the auto box and enables the colour sliders. Any other
            // value checks the box and disables them.
            if (wifiCameraVideoParm[0].WhiteBalanceTemperature == 0) {
                videoParam.CkWb.Checked = false;
                videoParam.TeWBR.Enabled = videoParam.TeWBG.Enabled = videoParam.TeWBB.Enabled = true;
            }
            else {
                videoParam.CkWb.Checked = true;
                videoParam.TeWBR.Enabled = videoParam.TeWBG.Enabled = videoParam.TeWBB.Enabled = false;
            }
            videoParam.CkWb.CheckedChanged += new EventHandler(videoParam_CkWb_CheckedChanged);

            videoParam.TeWBR.TrackValueChaned -= new EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
            videoParam.TeWBR.Min = wifiCameraVideoParm[0].TeRMin;
            videoParam.TeWBR.Max = wifiCameraVideoParm[0].TeRMax;
            videoParam.TeWBR.Value = wifiCameraVideoParm[0].TeR;
            videoParam.TeWBR.TrackValueChaned += new EventHandler(videoParam_TeWBR_IPCam_TrackValueChaned);
            videoParam.TeWBR.Refresh();

            // The green slider and its label are hidden, so only red and blue are adjustable for
            // this camera.
            videoParam.TeWBG.Visible = videoParam.LbG.Visible = false;

            videoParam.TeWBB.TrackValueChaned -= new EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);
            videoParam.TeWBB.Min = wifiCameraVideoParm[0].TeBMin;
            videoParam.TeWBB.Max = wifiCameraVideoParm[0].TeBMax;
            videoParam.TeWBB.Value = wifiCameraVideoParm[0].TeB;
            videoParam.TeWBB.TrackValueChaned += new EventHandler(videoParam_TeWBB_IPCam_TrackValueChaned);

            videoParam.TeContrast.TrackValueChaned -= new EventHandler(videoParam_TeContrast_TrackValueChaned);
            videoParam.TeContrast.Max = wifiCameraVideoParm[0].ContrastMax;
            videoParam.TeContrast.Min = wifiCameraVideoParm[0].ContrastMin;
            videoParam.TeContrast.Value = wifiCameraVideoParm[0].Contrast;
            videoParam.TeContrast.TrackValueChaned += new EventHandler(videoParam_TeContrast_TrackValueChaned);

            videoParam.TeSaturation.TrackValueChaned -= new EventHandler(videoParam_TeSaturation_TrackValueChaned);
            videoParam.TeSaturation.Max = wifiCameraVideoParm[0].SaturationMax;
            videoParam.TeSaturation.Min = wifiCameraVideoParm[0].SaturationMin;
            videoParam.TeSaturation.Value = wifiCameraVideoParm[0].Saturation;
            videoParam.TeSaturation.TrackValueChaned += new EventHandler(videoParam_TeSaturation_TrackValueChaned);

            videoParam.TeSHARPNESS.TrackValueChaned -= new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
            videoParam.TeSHARPNESS.Max = wifiCameraVideoParm[0].SharpnessMax;
            videoParam.TeSHARPNESS.Min = wifiCameraVideoParm[0].SharpnessMin;
            videoParam.TeSHARPNESS.Value = wifiCameraVideoParm[0].Sharpness;
            videoParam.TeSHARPNESS.TrackValueChaned += new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);

            videoParam.TeGamma.TrackValueChaned -= new EventHandler(videoParam_TeGamma_TrackValueChaned);
            videoParam.TeGamma.Max = wifiCameraVideoParm[0].GammaMax;
            videoParam.TeGamma.Min = wifiCameraVideoParm[0].GammaMin;
            videoParam.TeGamma.Value = wifiCameraVideoParm[0].Gamma;
            videoParam.TeGamma.TrackValueChaned += new EventHandler(videoParam_TeGamma_TrackValueChaned);

            videoParam.teHUE.TrackValueChaned -= new EventHandler(videoParam_TeHUE_TrackValueChaned);
            videoParam.teHUE.Max = wifiCameraVideoParm[0].HueMax;
            videoParam.teHUE.Min = wifiCameraVideoParm[0].HueMin;
            videoParam.teHUE.Value = wifiCameraVideoParm[0].Hue;
            videoParam.teHUE.TrackValueChaned += new EventHandler(videoParam_TeHUE_TrackValueChaned);


            // Controls with no matching camera parameter are hidden.
            videoParam.TeBacklightComp.Visible = false;
            videoParam.LbBLCLEVEL.Visible = false;
            videoParam.TeBLCLEVEL.Visible = false;
            videoParam.CK_ColorToBlack.Visible = false;
            videoParam.CkANTIFOG.Visible = false;
        }

        private void video_VideoSourceError(object sender, VideoSourceErrorEventArgs eventArgs) {
            string description = eventArgs.Description.ToString();
        }

        private void video_NewFrame(object sender, NewFrameEventArgs eventArgs) {
        }

        /// <summary>
        /// Replaces the selected window's video source with source and records the frame size. When
        /// both dimensions are positive, it also sets up zoom and videoInfo[0].
        /// </summary>
        private void OpenWiFiCameraVideoSource(IVideoSource source, int ddMainWidth_, int ddMainHeight_) {
            // Removing before adding keeps the handler subscribed at most once when the same
            // source object is opened again.
            source.VideoSourceError -= new VideoSourceErrorEventHandler(video_VideoSourceError);
            source.VideoSourceError += new VideoSourceErrorEventHandler(video_VideoSourceError);

            // stop current video source
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].SignalToStop();
            // WaitForStop blocks until the old source has stopped, so the new source is not
            // assigned while the old one may still deliver frames.
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].WaitForStop();

            // start new video source
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].VideoSource = source;
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Start();


            // Width and Height are both set to MAX_SIZE_DEVICE_DESCRIPTION.
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width = MAX_SIZE_DEVICE_DESCRIPTION;
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height = MAX_SIZE_DEVICE_DESCRIPTION;
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].BringToFront();
            // The frame size is kept in fields as well as being used below.
            ddMainWidth = ddMainWidth_;
            ddMainHeight = ddMainHeight_;
            // The same remove-then-add pattern keeps a single NewFrame subscription across
            // reopenings.
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].NewFrame -= new VideoSourcePlayer.NewFrameHandler(videoSourcePlayer_NewFrame);
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].NewFrame += new VideoSourcePlayer.NewFrameHandler(videoSourcePlayer_NewFrame);

            // Zero or negative dimensions skip the zoom and videoInfo setup, and videoInfo[0]
            // keeps its previous contents.
            if (ddMainWidth > 0 && ddMainHeight > 0) {

                HH_CHANNEL_INFO_SIMPLE simpleInfo = new HH_CHANNEL_INFO_SIMPLE();
                HHAV_INFO hhavInfo = new HHAV_INFO();

                hhavInfo.nVideoWidth = ddMainWidth;
                hhavInfo.nVideoHeight = ddMainHeight;

                // IsOpenImage is true only for the duration of the SetWindowMode call.
                IsOpenImage = true;
                //设置窗口显示模式
                System.Drawing.Point pos = new System.Drawing.Point(0, 0);
                System.Drawing.Size imgSize = new System.Drawing.Size(0, 0);
                // pos and imgSize start at zero and are passed by ref. The zoom value returned for
                // the given width and height seeds the zoom controls below.
                videoInfo[0].ZoomValue = SetWindowMode(videoInfo[0].ZoomMode, hhavInfo.nVideoWidth, hhavInfo.nVideoHeight, 1, ref pos, ref imgSize);

                IsOpenImage = false;
                // The zoom sliders are only configured in single-screen layout.
                if (wnds.ScreenNumber == 1) {

                    // The zoom range is fixed at 5 to 200. The handler is detached so that loading
                    // the computed zoom does not invoke DocTezoom_ValueChaned.
                    DoctheLowerToolbar.Tezoom.Max = 200;
                    DoctheLowerToolbar.Tezoom.Min = 5;
                    DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
                    DoctheLowerToolbar.Tezoom.Value = videoInfo[0].ZoomValue;
                    DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
                    videoInfo[0].avInfo = hhavInfo;
                    // In UI mode 1 the second zoom slider copies the first one's range and value,
                    // with its own handler detached in the same way.
                    if (UI_mode == 1) {
                        trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
                        trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                        trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                        trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                        trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
                    }
                    tabVideoPage.Visible = true;

                    IPCam_MultipleScreen_OneScreen_Size();
                }

                videoInfo[0].avInfo = hhavInfo;
                videoInfo[0].chInfo = simpleInfo;
                // The channel handle is cleared and the window index set to 0, since this source
                // has no HHSDK channel.
                videoInfo[0].handleChannel = IntPtr.Zero;
                videoInfo[0].wndIndex = 0;
            }

            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = true;
            wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].BringToFront();

            // Any running refresh thread is aborted and replaced, so exactly one refresh thread
            // runs after each open.
            if (OnKodrawRefresh != null)
                OnKodrawRefresh.Abort();
            OnKodrawRefresh = null;
            OnKodrawRefresh = new Thread(new ThreadStart(OnKodrawRefresh_void));
            // As a background thread, it does not keep the process alive at exit.
            OnKodrawRefresh.IsBackground = true;
            OnKodrawRefresh.Start();
        }

        /// <summary>
        /// Called for each frame shown by the player. The field is replaced each time, so it holds
        /// the most recent frame.
        /// </summary>
        private void videoSourcePlayer_NewFrame(object sender, ref System.Drawing.Bitmap image) {
            // A copy of the latest frame is kept, since the player disposes its own bitmap.
            WifiCamera_Shanshotimage = (System.Drawing.Bitmap)image.Clone();
        }

        /// <summary>
        /// Stops the selected window's player if it has a source, and waits for it to stop. The
        /// source stays assigned to the player.
        /// </summary>
        private void CloseWiFiCameraVideoSource() {
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].VideoSource != null) {
                // stop current video source
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].SignalToStop();
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].WaitForStop();
            }
        }
    }

}
