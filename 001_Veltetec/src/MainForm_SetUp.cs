/*
 * Pushes video and sensor settings to a networked camera, and reads some state and the supported
 * resolutions back from it. The SDK path is a read-modify-write on a native sensor struct:
 * GetServerConfig returns its bytes, Marshal turns them into HHSDK.VIDEO_IN_SENSOR_S, fields are
 * edited, and SetServerConfig sends the struct back as bytes. Most HTTP helpers build a CGI query
 * URL with credentials from Login and send one HTTP/1.0 GET. They then scan "Key=value" reply
 * lines into the shared form fields NetWorkPan, NetWorkTilt, NetWorkIris and, for the get
 * variants, NetWorkCamera1200_SN. The resolution readers split a comma-separated reply, raise the
 * global maximum preview size and fill a combo box.
 */
using System;
using System.Windows.Forms;
using Veltetec.tools;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;
using AppSetZentatoId;
using Veltetec.videoParam;
using System.Threading;
using log4net;
namespace Veltetec {
    public partial class MainForm {
        /// <summary>
        /// Applies the sensor struct's own *Default values for brightness, hue, contrast,
        /// sharpness, gamma, saturation and backlight level, plus the caller's anti-fog,
        /// auto-exposure and auto-white-balance bytes. It also moves the matching trackbars to
        /// those defaults without firing their handlers, then writes the struct back. It returns
        /// false for a zero handle or an unusable reply. Otherwise it returns true once
        /// SetServerConfig has been called.
        /// </summary>
        private bool SetVideoParamsAll_To_Defulat(int mServerHandle,byte isAEC,int expValue,
                                   byte isAwb,byte wbR,byte wbG,byte wbB,
                                   byte BRIGHTNESS,byte HUE,byte CONTRAST,byte SHARPNESS,byte GAMMA,byte SATURATION,byte BLCLEVEL,byte ANTIFOG) {
            // A handle of 0 is rejected before any SDK call or memory allocation.
            if (mServerHandle==0) { return false; }
			HHSDK.VIDEO_IN_SENSOR_S param=new HHSDK.VIDEO_IN_SENSOR_S();    
            // paramSize starts as the managed struct size and is passed by ref along with iChann,
            // so GetServerConfig can change both; the size checks and copies below use whatever
            // value comes back.
            uint paramSize=  (uint)Marshal.SizeOf( param);
            uint iChann=0;
            Object obj=new Object();

            mOnvifLib.GetServerConfig(mServerHandle, 1000u,
                                                            ref paramSize, ref iChann, out obj);
            byte[] data = obj as byte[];
            // The reply must be a byte[], at least one full struct long, and actually hold
            // paramSize bytes. Without the last check Marshal.Copy would throw for a short array.
            // Without the second, PtrToStructure would read past the copied bytes. For example, a
            // reported size four bytes below the struct size makes the method return false before
            // allocating anything.
            if (data == null || (Int32)paramSize < Marshal.SizeOf(typeof(HHSDK.VIDEO_IN_SENSOR_S)) || data.Length < (Int32)paramSize) { return false; }
            // PtrToStructure reads from unmanaged memory, so the bytes are staged in an HGlobal
            // block; the finally frees it even if the copy or the marshal throws.
            IntPtr BufPtr = Marshal.AllocHGlobal((Int32)paramSize);
            try {
                Marshal.Copy(data, 0, BufPtr, (Int32)paramSize);
                param = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(BufPtr, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            }
            finally {
                Marshal.FreeHGlobal(BufPtr);
            }
            BufPtr = IntPtr.Zero;
            obj = null;
            // eValidSetting is a flag mask telling which setting groups the struct carries.
            // Exposure time and manual white balance are flagged too, but their fields keep the
            // values read from the device.
            param.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_BRIGHTNESS_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_HUE_SETTING |
                                    HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_CONTRAST_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_SHARPNESS_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_GAMMA_SETTING |
                                    HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_SATURATION_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_EXPOSURE_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_ANTIFOG_SETTING |
                                    HHSDK.VIDEO_IN_SENSOR_E.VD_EXPOSURETIME_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_BLCLEVEL_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_AUTOWB_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_WB_SETTING;

            // Backlight level comes from the device default read above, while anti-fog,
            // auto-exposure and auto-white-balance come from the caller.
            param.byBlcLevel = param.byBlcLevelDefault;
            param.byAntiFog = ANTIFOG;
            param.byAutoExposureEx = isAEC;
            param.byAutoAwb = isAwb;

            // Each visible level is reset to the default that travelled in the same struct, so no
            // separate default table is needed.
            param.byBrightness = param.byBrightnessDefault;
            param.byHue = param.byHueDefault;
            param.byContrast = param.byContrastDefault;
            param.bySharpness = param.bySharpnessDefault;
            param.byGamma = param.byGammaDefault;
            param.bySaturation = param.bySaturationDefault;

            // The handler is detached before Value is set, so this programmatic change does not
            // run it, and it is re-attached right after so user moves still do. Removing a new
            // EventHandler instance works because delegate equality compares target and method.
            // The same three steps repeat for each trackbar below.
            videoParam.TeBrightness.TrackValueChaned -= new EventHandler(videoParam_TeBrightness_TrackValueChaned);
            videoParam.TeBrightness.Value = (int)param.byBrightnessDefault;
            videoParam.TeBrightness.TrackValueChaned += new EventHandler(videoParam_TeBrightness_TrackValueChaned);

            videoParam.TeContrast.TrackValueChaned -= new EventHandler(videoParam_TeContrast_TrackValueChaned);
            videoParam.TeContrast.Value = (int)param.byContrastDefault;
            videoParam.TeContrast.TrackValueChaned += new EventHandler(videoParam_TeContrast_TrackValueChaned);

            videoParam.TeSaturation.TrackValueChaned -= new EventHandler(videoParam_TeSaturation_TrackValueChaned);
            videoParam.TeSaturation.Value = (int)param.bySaturationDefault;
            videoParam.TeSaturation.TrackValueChaned += new EventHandler(videoParam_TeSaturation_TrackValueChaned);

            videoParam.TeSHARPNESS.TrackValueChaned -= new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
            videoParam.TeSHARPNESS.Value = (int)param.bySharpnessDefault;
            videoParam.TeSHARPNESS.TrackValueChaned += new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);

            videoParam.TeGamma.TrackValueChaned -= new EventHandler(videoParam_TeGamma_TrackValueChaned);
            videoParam.TeGamma.Value = (int)param.byGammaDefault;
            videoParam.TeGamma.TrackValueChaned += new EventHandler(videoParam_TeGamma_TrackValueChaned);

            videoParam.TeBLCLEVEL.TrackValueChaned -= new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
            videoParam.TeBLCLEVEL.Value = (int)param.byBlcLevelDefault;
            videoParam.TeBLCLEVEL.TrackValueChaned += new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);

            // The size is recomputed from the managed layout, so the outgoing buffer matches the
            // struct exactly, whatever size the reply reported.
            paramSize = (uint)Marshal.SizeOf(param);
            IntPtr ptr = Marshal.AllocHGlobal((int)paramSize);
            // fDeleteOld is false because the block is fresh from AllocHGlobal and holds no
            // earlier structure whose references would need freeing.
            Marshal.StructureToPtr(param, ptr, false);
            Byte[] bytes = new Byte[paramSize];
            Marshal.Copy(ptr, bytes, 0, (int)paramSize);
            Object retval = (object)bytes;
            // The struct goes out as a managed byte[] boxed as object, on the channel value
            // returned by the read.
            mOnvifLib.SetServerConfig(mServerHandle, 1001u, retval,
                                        paramSize, iChann);
            retval = null;
            bytes = null;
            Marshal.FreeHGlobal(ptr);
            return true;
        }

        /// <summary>
        /// Same read-modify-write as the defaults variant, but the caller's bytes go straight into
        /// the level fields and no trackbar is touched. It returns false only for a zero handle.
        /// </summary>
        private bool SetVideoParamsAll(int mServerHandle,byte isAEC,int expValue,
                                   byte isAwb,byte wbR,byte wbG,byte wbB,
                                   byte BRIGHTNESS,byte HUE,byte CONTRAST,byte SHARPNESS,byte GAMMA,byte SATURATION,byte BLCLEVEL,byte ANTIFOG) {
			if (mServerHandle==0) { return false; }
			HHSDK.VIDEO_IN_SENSOR_S param=new HHSDK.VIDEO_IN_SENSOR_S();    
            uint paramSize=  (uint)Marshal.SizeOf( param);
            uint iChann=0;
            Object obj=new Object();

            mOnvifLib.GetServerConfig(mServerHandle, 1000u,
                                                            ref paramSize, ref iChann, out obj);
            // Here the reply is cast directly, with no size check. If obj is not a byte[] the cast
            // throws InvalidCastException, and if it holds fewer than paramSize bytes Marshal.Copy
            // throws. Neither is caught in this method.
            byte[] data =(byte[] ) obj;
            IntPtr BufPtr = Marshal.AllocHGlobal((Int32)paramSize);
            Marshal.Copy(data, 0, BufPtr, (Int32)paramSize);
            param = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(BufPtr, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(BufPtr);
            BufPtr = IntPtr.Zero;
            obj = null;
            param.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_BRIGHTNESS_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_HUE_SETTING |
                                    HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_CONTRAST_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_SHARPNESS_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_GAMMA_SETTING |
                                    HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_SATURATION_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_EXPOSURE_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_ANTIFOG_SETTING |
                                    HHSDK.VIDEO_IN_SENSOR_E.VD_EXPOSURETIME_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_BLCLEVEL_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_AUTOWB_SETTING | HHSDK.VIDEO_IN_SENSOR_E.VD_MANUAL_WB_SETTING;
            // Values are written unchecked; the byte parameter type alone bounds each of them to
            // 0–255.
            param.byBlcLevel = BLCLEVEL;
            param.byAntiFog = ANTIFOG;
            param.byAutoExposureEx = isAEC;
            param.byAutoAwb = isAwb;

            param.byBrightness = BRIGHTNESS;
            param.byHue = HUE;
            param.byContrast = CONTRAST;
            param.bySharpness = SHARPNESS;
            param.byGamma = GAMMA;
            param.bySaturation = SATURATION;

            // As in the defaults variant, the outgoing size comes from the managed struct layout.
            paramSize = (uint)Marshal.SizeOf(param);
            IntPtr ptr = Marshal.AllocHGlobal((int)paramSize);
            Marshal.StructureToPtr(param, ptr, false);
            Byte[] bytes = new Byte[paramSize];
            Marshal.Copy(ptr, bytes, 0, (int)paramSize);
            Object retval = (object)bytes;
            mOnvifLib.SetServerConfig(mServerHandle, 1001u, retval,
                                        paramSize, iChann);
            retval = null;
            bytes = null;
            Marshal.FreeHGlobal(ptr);
            return true;
        }
        /// <summary>
        /// Convenience overload for callers with no use for the ref argument; it forwards a local
        /// throwaway.
        /// </summary>
        private bool HttpSetVideoParameter(string sIP, Adjvideoparameter adjparam, int SetValue) {
			int Pant = 0;
			return HttpSetVideoParameter(sIP, adjparam, SetValue, ref Pant);
		}
        /// <summary>
        /// Sends one setting to videoparameter_cgi and refreshes the shared pan, tilt and iris
        /// fields from the reply. It returns true when a reply body was read and false, after
        /// logging, on any exception, including timeout.
        /// </summary>
        private bool HttpSetVideoParameter(string sIP, Adjvideoparameter adjparam, int SetValue, ref int pan) {
            try {
                int downLoad_TimeOut = 5000;
                // The credentials are concatenated into the format string before string.Format
                // fills {0}, {1} and {2}. An Adjvideoparameter value formats as its member name,
                // so a member M with SetValue 50 makes the query end in "&M=50".
                string url = string.Format("http://{0}/cgi-bin/videoparameter_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&{1}={2}", sIP, adjparam, SetValue);
                Glabal.SetAllowUnsafeHeaderParsing(true);
                    HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                // HTTP/1.0 without keep-alive makes each call open and close its own connection;
                // the 5000 ms Timeout bounds the wait in GetResponse.
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                    // HttpWebRequest.GetResponse throws WebException on a timeout or an error
                    // status, which lands in the catch below and yields false.
                    HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                    StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                    string result = readStrm.ReadToEnd();

                    // The reply is scanned line by line. Pan must start the line, while Tilt= and
                    // Iris= may appear anywhere, and the first matching branch wins. A CRLF line
                    // such as "Pan=12\r" still parses, because int.TryParse accepts trailing
                    // whitespace including \r.
                    string[] ss = result.Split('\n');
                    for (int ii = 0; ii < ss.Length; ii++) {
                        if (ss[ii].StartsWith("Pan=")) {
                            string[] strArr = ss[ii].Split('=');
                            // The out target is the shared field itself, so a failed parse such as
                            // "Pan=abc" resets NetWorkPan to 0 rather than leaving the old value.
                            int.TryParse(strArr[1], out NetWorkPan);
                        }
                        else if (ss[ii].Contains("Tilt=")) {
                            string[] strArr = ss[ii].Split('=');
                            int.TryParse(strArr[1], out NetWorkTilt);
                        }
                        else if (ss[ii].Contains("Iris=")) {
                            string[] strArr = ss[ii].Split('=');
                            int.TryParse(strArr[1], out NetWorkIris);
                        }
                    }
                // True only says a reply arrived; it does not depend on whether any of the keys
                // were found.
                return true;
            }
            catch (Exception exp) {
                // The fixed tag is written first so the full exception text that follows can be
                // found by it in the log.
                writeLog("Error108");
                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same request and reply handling, but sent to allvideoparam_cgi, with AutoExp=manual
        /// placed in the query ahead of the single setting.
        /// </summary>
        private bool HttpSetVideoParameterNew(string sIP, Adjvideoparameter adjparam, int SetValue) {
            try {
                int downLoad_TimeOut = 5000;
                string url = string.Format("http://{0}/cgi-bin/allvideoparam_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&AutoExp=manual&{1}={2}", sIP, adjparam, SetValue);
                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                string result = readStrm.ReadToEnd();

                string[] ss = result.Split('\n');
                for (int ii = 0; ii < ss.Length; ii++) {
                    if (ss[ii].StartsWith("Pan=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkPan);
                    }
                    else if (ss[ii].Contains("Tilt=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkTilt);
                    }
                    else if (ss[ii].Contains("Iris=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkIris);
                    }
                }
                return true;
            }
            catch (Exception exp) {
                writeLog("Error108");
                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Sets two parameters in one request, pairs joined with '&amp;' in argument order, with a
        /// 7000 ms timeout. Reply parsing and the true/false result follow HttpSetVideoParameter.
        /// </summary>
        private bool HttpSetSliceMode(string sIP, Adjvideoparameter adjparam0, int SetValue0, Adjvideoparameter adjparam1, int SetValue1) {
            try {
                int downLoad_TimeOut = 7000;
                string url = "";
                url = "http://" + sIP + "/cgi-bin/videoparameter_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&" + adjparam0.ToString() + "=" + SetValue0.ToString() + "&" + adjparam1.ToString() + "=" + SetValue1.ToString();
                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                string result = readStrm.ReadToEnd();

                string[] ss = result.Split('\n');
                for (int ii = 0; ii < ss.Length; ii++) {
                    if (ss[ii].StartsWith("Pan=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkPan);
                    }
                    else if (ss[ii].Contains("Tilt=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkTilt);
                    }
                    else if (ss[ii].Contains("Iris=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkIris);
                    }
                }
                return true;
            }
            catch (Exception exp) {
                writeLog("Error108");
                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the response body as text, or string.Empty if no OK body was read. Only a
        /// WebException triggers another try. With retryTimes 2, a first failure drops it to 1 and
        /// loops, and a second drops it to 0 and ends the loop. The request uses the default
        /// HttpWebRequest timeout, and both using blocks dispose the response and reader.
        /// </summary>
        private static string HttpSendGetRequest(string url) {
            string result = string.Empty;

            int retryTimes = 2;
            Glabal.SetAllowUnsafeHeaderParsing(true);
            while (retryTimes > 0) {
                try {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
                        // A non-OK status leaves result empty; it is printed, not retried.
                        if (response.StatusCode == HttpStatusCode.OK) {
                            using (Stream stream = response.GetResponseStream()) {
                                using (StreamReader reader = new StreamReader(stream)) {
                                    result = reader.ReadToEnd();
                                }
                            }
                        } else {
                            Console.WriteLine(string.Format("HTTP Status Code: {0}", response.StatusCode));
                        }
                    }
                } catch (WebException ex) {
                    Console.WriteLine("WebException: " + ex.Message);
                    // continue skips the break below, so only this path repeats the loop.
                    retryTimes--;
                    continue;
                } catch (Exception ex) {
                    Console.WriteLine("Exception: " + ex.Message);
                }
                // Reached after a read, a non-OK status or a non-web exception; in each case the
                // loop ends after that single attempt.
                break;
            }

            return result;
        }

        /// <summary>
        /// Sends two iris_cgi "set" pairs with a short 1000 ms timeout; the reply feeds the same
        /// pan, tilt and iris fields as the other setters.
        /// </summary>
        private bool HttpSet1200NetworkSliceMode(string sIP, Adjvideoparameter adjparam0, int SetValue0, Adjvideoparameter adjparam1, int SetValue1) {
            try {
                int downLoad_TimeOut = 1000;
                string url = "";
                url = "http://" + sIP + "/cgi-bin/iris_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&" + adjparam0.ToString() + "=" + SetValue0.ToString() + "&" + adjparam1.ToString() + "=" + SetValue1.ToString();
                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();
                StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                string result = readStrm.ReadToEnd();
                string[] ss = result.Split('\n');
                for (int ii = 0; ii < ss.Length; ii++) {
                    if (ss[ii].StartsWith("Pan=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkPan);
                    }
                    else if (ss[ii].Contains("Tilt=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkTilt);
                    }
                    else if (ss[ii].Contains("Iris=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkIris);
                    }
                }

                return true;
            }
            catch (Exception exp) {

                writeLog("Error108");

                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Queries iris_cgi with action=get, passing one key=value pair, and parses pan, tilt, iris
        /// and the serial number from the reply. directConnect and Wan_CameraIP are not consulted
        /// when building this URL.
        /// </summary>
        private bool HttpGet1200NetworkVideoParameter(string sIP, Adjvideoparameter adjparam, int SetValue, bool directConnect, string Wan_CameraIP) {
            try {
                int downLoad_TimeOut = 5000;
                string url = "";
                url = "http://" + sIP + "/cgi-bin/iris_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&" + adjparam.ToString() + "=" + SetValue.ToString();

                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                string result = readStrm.ReadToEnd();

                string[] ss = result.Split('\n');
                for (int ii = 0; ii < ss.Length; ii++) {
                    if (ss[ii].StartsWith("Pan=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkPan);
                    }
                    else if (ss[ii].Contains("Tilt=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkTilt);
                    }
                    else if (ss[ii].Contains("Iris=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkIris);
                    }
                    else if (ss[ii].StartsWith("SerialNo=")) {
                        // Only the text between the first and second '=' is kept, and it is not
                        // trimmed. With CRLF line ends, "SerialNo=ABC\r" stores "ABC\r".
                        string[] strArr = ss[ii].Split('=');
                        NetWorkCamera1200_SN = strArr[1];
                    }
                }

                return true;
            }
            catch (Exception exp) {

                writeLog("Error108");

                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same get request as the previous method, plus an extra Pan pair whose value comes from
        /// DataTools.setNumStationForOne.
        /// </summary>
        private bool HttpGet1200NetworkVideoParameterWorkMode(string sIP, Adjvideoparameter adjparam, int SetValue, string LanAndWan_, string Wan_CameraIP) {
            try {
                int PanBo = DataTools.setNumStationForOne(VideoDataType.panorama6Data, 5);
                int downLoad_TimeOut = 5000;
                string url = "";
                // The Pan pair is appended after the caller's pair, so it is the last parameter in
                // the query.
                url = "http://" + sIP + "/cgi-bin/iris_cgi?action=get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&" + adjparam.ToString() + "=" + SetValue.ToString() + "&Pan=" + PanBo.ToString();
                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                string result = readStrm.ReadToEnd();

                string[] ss = result.Split('\n');
                for (int ii = 0; ii < ss.Length; ii++) {
                    if (ss[ii].StartsWith("Pan=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkPan);
                    }
                    else if (ss[ii].Contains("Tilt=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkTilt);
                    }
                    else if (ss[ii].Contains("Iris=")) {
                        string[] strArr = ss[ii].Split('=');
                        int.TryParse(strArr[1], out NetWorkIris);
                    }
                    else if (ss[ii].StartsWith("SerialNo=")) {
                        string[] strArr = ss[ii].Split('=');
                        NetWorkCamera1200_SN = strArr[1];
                    }
                }
                return true;
            } catch (Exception exp) {
                writeLog("Error108");
                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Fetches videocoding.asp and splits the page on commas. Prs_val receives the first piece
        /// only if that piece contains one of the size separators X, *, × or x. Otherwise Prs_val
        /// keeps the caller's value while the method still returns true.
        /// </summary>
        private bool HttpGetNetwork1200Camera_Prs_val(string sIP, ref string Prs_val) {
            try {
                int downLoad_TimeOut = 5000;
                string url = "";
                url = "http://" + sIP + "/videocoding.asp";
                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                string result = readStrm.ReadToEnd();

                // For a body of "1920x1080,1280x720" the result is "1920x1080". Later pieces are
                // tested but never assigned, because only index 0 writes Prs_val.
                string[] ss = result.Split(',');
                for (int ii = 0; ii < ss.Length; ii++) {
                    if (ss[ii].Contains("X") || ss[ii].Contains("*") || ss[ii].Contains("×") || ss[ii].Contains("x")) {
                        if (ii == 0) {
                            Prs_val = ss[ii];
                        }
                    }
                }
                return true;
            }
            catch (Exception exp) {

                writeLog("Error108");

                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the raw mainresolution_cgi body, waiting up to 2000 ms. Any exception yields an
        /// empty string with no log entry, so callers cannot tell a failure from an empty reply.
        /// </summary>
        private string NewCgiCommand(string ssIP) {
            String ssCGIresule508 = "";
            try {
                int downLoad_TimeOut = 2000;
                string url = "";
                url = "http://" + ssIP + "/cgi-bin/mainresolution_cgi";
                Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWR.Method = "GET";
                httpWR.ContentType = "text/html;charset=UTF-8";
                httpWR.KeepAlive = false;
                httpWR.ProtocolVersion = HttpVersion.Version10;
                httpWR.Timeout = downLoad_TimeOut;
                bool detectEncoding = true;
                HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                ssCGIresule508 = readStrm.ReadToEnd();


            }
            catch (Exception) {
                // The empty string is the only failure signal this method gives.
                ssCGIresule508 = "";
            }
            return ssCGIresule508;
        }

        /// <summary>
        /// Reads the resolution list and sets selectedPrs to its first entry and prs_ss to that
        /// entry's aspect label. It refills combox with the aspect labels of the other entries,
        /// each at most once. Any exception is logged and gives false.
        /// </summary>
        private bool HttpGet_IPCam_VideoRes(string sIP, Veltetec.oComponent.ComboBoxEx combox, ref string selectedPrs, ref string prs_ss, bool directConnect, string Wan_CameraIP, DVS_MACHINE_TYPE ExpType_) {
            try {
                string result = "";

                if (result == "") {
                    int downLoad_TimeOut = 5000;
                    string url = "";
                    url = "http://" + sIP + "/cgi-bin/mainresolution_cgi";
                    // When the camera is reached indirectly and sIP has no port yet, the WAN HTTP
                    // port from GettoWanPort is inserted before "/cgi-bin", turning
                    // "host/cgi-bin/…" into "host:P/cgi-bin/…". An sIP that already contains ':'
                    // is used as given.
                    if (!directConnect && !sIP.Contains(":")) {
                        url = url.Replace("/cgi-bin", ":" + GettoWanPort(PortType .HTTP, Wan_CameraIP).ToString() + "/cgi-bin");
                    }
                    Glabal.SetAllowUnsafeHeaderParsing(true);
                    HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                    httpWR.Method = "GET";
                    httpWR.ContentType = "text/html;charset=UTF-8";
                    httpWR.KeepAlive = false;
                    httpWR.ProtocolVersion = HttpVersion.Version10;
                    httpWR.Timeout = downLoad_TimeOut;
                    bool detectEncoding = true;
                    HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                    StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                    result = readStrm.ReadToEnd();
                }

                // The combo is cleared only after the reply has been read. A failed request throws
                // before this line, so the combo keeps its previous items.
                combox.Items.Clear();
                string[] ss = result.Split(',');
                for (int ii = 0; ii < ss.Length; ii++) {
                    if (ss[ii].Contains("X") || ss[ii].Contains("*") || ss[ii].Contains("×") || ss[ii].Contains("x")) {
                        int ww = 0, hh = 0;
                        // ww and hh start at 0 and are passed by ref to SSSSReadResToInt; the
                        // values it leaves are used below as width and height.
                        SSSSReadResToInt(ss[ii], ref ww, ref hh);
                        // The global maximum only grows here and is never reset by this method.
                        // The stored height is that of the widest entry seen, not the largest
                        // height.
                        if (ww > AppSetZentatoId.Variables.UsbMax_PreviewRes_Width) {
                            AppSetZentatoId.Variables.UsbMax_PreviewRes_Width = ww;
                            AppSetZentatoId.Variables.UsbMax_PreviewRes_Height = hh;

                        }
                        if (ii == 0) {
                            selectedPrs = ss[ii];
                            // Ratio 1.5 splits the labels: 1920/1080 ≈ 1.78 gives "16:9", and
                            // 2592/1944 ≈ 1.33 gives "4:3". If hh stays 0 the double division
                            // gives Infinity, which selects "16:9", or NaN when ww is also 0,
                            // which selects "4:3".
                            double hwDiv = (double)ww / (double)hh;
                            if (hwDiv > 1.5) {
                                prs_ss = "16:9";
                            }
                            else {
                                prs_ss = "4:3";
                            }
                        }
                        else {
                                // The label is chosen by the leading width digits alone: 4000 or
                                // 2592 give "4:3", and 3840 or 1920 give "16:9". Entries with
                                // other widths add nothing, and the scans keep each label unique.
                                if (ss[ii].StartsWith("4000") || ss[ii].StartsWith("2592")) {
                                    bool IsContain = false;
                                    for (int index = 0; index < combox.Items.Count; index++) {
                                        if (combox.Items[index].ToString() == "4:3") {
                                            IsContain = true;
                                            break;
                                        }
                                    }
                                    if (!IsContain)
                                        combox.Items.Add("4:3");
                                }
                                else if (ss[ii].StartsWith("3840") || ss[ii].StartsWith("1920")) {
                                    bool IsContain = false;
                                    for (int index = 0; index < combox.Items.Count; index++) {
                                        if (combox.Items[index].ToString() == "16:9") {
                                            IsContain = true;
                                            break;
                                        }
                                    }
                                    if (!IsContain)
                                        combox.Items.Add("16:9");
                                }
                        }
                    }
                }

                return true;
            }
            catch (Exception exp) {
                writeLog("Error108");
                writeLog(exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same fetch and maximum-size update as HttpGet_IPCam_VideoRes. Here the first entry
        /// itself becomes both selectedPrs and prs_ss, and each other entry is added to combox as
        /// text and then bubble-sorted. Any exception, including one from parsing during the sort,
        /// is logged and gives false. A sort failure can leave the combo partly sorted.
        /// </summary>
        private bool IMX147_1NetworkVideoRes(string sIP, Veltetec.oComponent.ComboBoxEx combox, ref string selectedPrs, ref string prs_ss, bool directConnect, string Wan_CameraIP, DVS_MACHINE_TYPE ExpType_) {
            try {
                string result = "";

                if (result == "") {
                    int downLoad_TimeOut = 5000;
                    string url = "";
                    url = "http://" + sIP + "/cgi-bin/mainresolution_cgi";
                    if (!directConnect && !sIP.Contains(":")) {
                        url = url.Replace("/cgi-bin", ":" + GettoWanPort(PortType .HTTP, Wan_CameraIP).ToString() + "/cgi-bin");
                    }
                    Glabal.SetAllowUnsafeHeaderParsing(true);
                    HttpWebRequest httpWR = (HttpWebRequest)HttpWebRequest.Create(url);
                    httpWR.Method = "GET";
                    httpWR.ContentType = "text/html;charset=UTF-8";
                    httpWR.KeepAlive = false;
                    httpWR.ProtocolVersion = HttpVersion.Version10;
                    httpWR.Timeout = downLoad_TimeOut;
                    bool detectEncoding = true;
                    HttpWebResponse httpWResp = (HttpWebResponse)httpWR.GetResponse();

                    StreamReader readStrm = new StreamReader(httpWResp.GetResponseStream(), detectEncoding);
                    result = readStrm.ReadToEnd();
                }

                combox.Items.Clear();
                string[] ss = result.Split(',');

                for (int ii = 0; ii < ss.Length; ii++) {
                    // Normalizes each piece before testing it. "1920x1080F60" becomes "1920×1080
                    // 60": x becomes ×, F becomes a space, and CRLF pairs are dropped. After this
                    // the Contains("x") test below can no longer match, so × carries the check.
                    ss[ii] = ss[ii].Replace("x", "×");
                    ss[ii] = ss[ii].Replace("F", " ");
                    ss[ii] = ss[ii].Replace("\r\n", "");
                    if (ss[ii].Contains("X") || ss[ii].Contains("*") || ss[ii].Contains("×") || ss[ii].Contains("x")) {
                        int ww = 0, hh = 0;
                        SSSSReadResToInt(ss[ii], ref ww, ref hh);
                        if (ww > AppSetZentatoId.Variables.UsbMax_PreviewRes_Width) {
                            AppSetZentatoId.Variables.UsbMax_PreviewRes_Width = ww;
                            AppSetZentatoId.Variables.UsbMax_PreviewRes_Height = hh;
                        }
                        if (ii == 0) {
                            selectedPrs = ss[ii];
                            prs_ss = selectedPrs;
                        }
                        else {
                            // Any entry containing exactly "1920×1080 120" is left out of the
                            // combo.
                            if (ss[ii].Contains("1920×1080 120")) {
                                continue;
                            }
                            combox.Items.Add(ss[ii].ToString());
                        }
                    }
                }
                try{
                // Ascending bubble sort. After pass j1 the entry with the largest key sits at
                // index Count-1-j1, so the inner loop stops one earlier each pass.
                for (int j1 = 0; j1 < combox.Items.Count; j1++) {
                    for (int j2 = 0; j2 < combox.Items.Count - 1 - j1; j2++) {
                        // Key extraction goes by position. "1920×1080 60" splits into "1920" and
                        // "1080 60", and the second part splits on ' ' into "1080" and "60".
                        // WidthA then becomes 1080 and HeightA 60. Without a space, as in
                        // "1280×720", WidthA is 1280 and HeightA stays -1. A piece with no
                        // separator makes prc_A[1] throw, and int.Parse throws on non-digits.
                        string[] prc_A = combox.Items[j2].ToString().Split('*', 'X', '×', 'x');
                        string[] prcA = prc_A[1].Split(' ');
                        int WidthA = -1, HeightA = -1;
                        if (prcA.Length >= 2) {
                            WidthA = int.Parse(prcA[0]);
                            HeightA = int.Parse(prcA[1]);
                        }
                        else WidthA = int.Parse(prc_A[0]);

                        string[] prc_B = combox.Items[j2 + 1].ToString().Split('*', 'X', '×', 'x');
                        int WidthB = -1, HeightB = -1;
                        string[] prcB = prc_B[1].Split(' ');
                        if (prcB.Length >= 2) {
                            WidthB = int.Parse(prcB[0]);
                            HeightB = int.Parse(prcB[1]);
                        }
                        else WidthB = int.Parse(prc_B[0]);

                        // Items swap when A's first key is larger, or equal with a larger second
                        // key. Equal keys keep their order, so the sort is stable.
                        if (WidthA > WidthB || (WidthA == WidthB && HeightA > HeightB)) {
                            string ss_s = combox.Items[j2].ToString();
                            combox.Items[j2] = combox.Items[j2 + 1];
                            combox.Items[j2 + 1] = ss_s;
                        }
                    }
                }
                }
                finally{ }
                // Reaching here means the combo was filled and fully sorted without an exception.
                return true;
            }
            catch (Exception exp) {
                // Same log pattern as the other helpers: fixed tag first, then the full exception
                // text.
                writeLog("Error108");
                writeLog(exp.ToString());
                return false;
            }
        }
    }
}
