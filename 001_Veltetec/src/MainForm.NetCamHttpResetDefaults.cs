/*
 * Resets a network camera's image settings over HTTP GET requests to its CGI endpoints.
 * HttpSetVideoParamsAll_To_Defulat runs the whole sequence. It first makes the HttpSetAutoWb and
 * HttpSetAutoExp calls, then sets anti-fog and the colour mode, then resets seven video
 * parameters, each picked by a paramcmd ID. Every request uses HTTP/1.0 with keep-alive off and a
 * 5000 ms timeout. Each helper logs or swallows any exception and returns false. The
 * video-parameter helpers also set the framework's useUnsafeHeaderParsing flag through
 * SetAllowUnsafeHeaderParsing20.
 */
namespace Veltetec
{
    using System;
    using System.Collections.Concurrent;
    using System.Drawing;
    using System.IO.Ports;
    using System.Threading;
    using System.Windows.Forms;
    using oTool;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using OpenCvSharp;
    using OpenCvSharp.Extensions;
    using System.Net;
    using System.Xml.Serialization;
    using System.IO;
    using System.Reflection;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region Function

        /// <summary>
        /// The response body is read but never inspected. A true result only means GetResponse
        /// returned without throwing within the timeout, since HttpWebRequest throws a WebException
        /// for error status codes.
        /// </summary>
        private bool HttpSetAutoExp(string sIP, byte isAec)
        {
            try
            {
                int reTry = 5000;
                string webURI = "";
                String isAecStr = "";
                // Only 0 selects "manual". Any other byte, such as 1 as passed by the reset
                // sequence, sends "auto".
                if (isAec == 0) isAecStr = "manual"; else isAecStr = "auto";

                // 完整接口地址
                webURI = "http://" + sIP + "/cgi-bin/expparam_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&AutoExp=" + isAecStr;
                bool value = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(webURI);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = reTry;
                bool usehttp = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // The true argument lets the reader pick the encoding from a byte order mark, if
                // the body has one.
                StreamReader stream = new StreamReader(response.GetResponseStream(), usehttp);
                string resultString = stream.ReadToEnd();
                return true;
            }
            catch (Exception ee)
            {
                writeLog("Error98");
                writeLog(ee.ToString());
                return false;
            }
        }

        /// <summary>
        /// sccomd is appended raw after '&amp;', so it must already be in query form, such as
        /// "AntiFog=close&amp;ColorToBlack=Color". Like HttpSetAutoExp, this ignores the reply
        /// body.
        /// </summary>
        private bool HttpSetCameraSetting(string sip, string sccomd)
        {

            try
            {
                bool value = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create("http://" + sip + "/cgi-bin/camerasetting_cgi?action=set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&" + sccomd);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = 5000;
                bool usehttp = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader stream = new StreamReader(response.GetResponseStream(), usehttp);
                string resultString = stream.ReadToEnd();

                return true;
            }
            catch (Exception ee)
            {
                writeLog("Error101");
                writeLog(ee.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same reset as HttpSetVideoParams_To_Defulat, but it goes through the /webs/btnSettingEx
        /// endpoint with fixed query values. The caller uses it only after two tries on the cgi-bin
        /// endpoint have failed.
        /// </summary>
        private bool HttpSetVideoParams_IPCam_To_Defulat(string sIP, string paramcmd, ref int value)
        {
            try
            {
                bool valueS = SetAllowUnsafeHeaderParsing20(true);
                int reTry = 5000;
                string webURI = "";

                // 完整接口地址
                webURI = "http://" + sIP + "/webs/btnSettingEx?flag=1000&paramchannel=0&paramcmd="
                    + paramcmd + "&paramctrl=11000&paramstep=0&paramreserved=0&UserID=87535955&UserID=87535955";

                bool values = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(webURI);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = reTry;
                bool usehttp = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader stream = new StreamReader(response.GetResponseStream(), usehttp);
                string resultString = stream.ReadToEnd();

                // The number between <ctrl> and </ctrl> is cut out. For "<ctrl>50</ctrl>", index
                // points just past the open tag, the remainder is "50</ctrl>", the cut at 2 leaves
                // "50", and value becomes 50. A missing tag or a non-numeric body makes Substring
                // or int.Parse throw, so value is left as it was.
                int index = resultString.IndexOf("<ctrl>") + "<ctrl>".Length;
                resultString = resultString.Substring(index, resultString.Length - index);
                int lastone = resultString.IndexOf("</ctrl>");
                resultString = resultString.Substring(0, lastone);
                value = int.Parse(resultString);
                return true;
            }
            catch (Exception)
            {
                // Failures here are not logged, unlike in the two setters above.
                return false;
            }
        }

        private bool HttpSetVideoParams_To_Defulat(string sIP, string paramcmd, ref int value)
        {
            try
            {
                bool valueS = SetAllowUnsafeHeaderParsing20(true);
                int reTry = 5000;
                string webURI = "";

                // 完整接口地址
                webURI = "http://" + sIP + "/cgi-bin/btnSettingEx_cgi?paramcmd=" + paramcmd;

                bool values = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(webURI);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = reTry;
                bool usehttp = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader stream = new StreamReader(response.GetResponseStream(), usehttp);
                string resultString = stream.ReadToEnd();

                // This extraction is the same as in the IPCam variant. value is written only when
                // parsing succeeds.
                int index = resultString.IndexOf("<ctrl>") + "<ctrl>".Length;
                resultString = resultString.Substring(index, resultString.Length - index);
                int lastone = resultString.IndexOf("</ctrl>");
                resultString = resultString.Substring(0, lastone);
                value = int.Parse(resultString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses reflection to reach the internal SettingsSectionInternal type that holds System.Net
        /// settings. It writes its private useUnsafeHeaderParsing field on the instance returned by
        /// the static Section property, so the flag holds for later requests in the app domain.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing20(bool useUnsafe)
        {
            try
            {
                // Get the assembly that contains the internal class
                Assembly aNetAssembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
                if (aNetAssembly != null)
                {
                    // Use the assembly in order to get the internal type for the internal class
                    Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                    if (aSettingsType != null)
                    {
                        // Use the internal static property to get an instance of the internal settings class.
                        // If the static instance hasn't been created yet, the static constructor will create it.
                        object anInstance = aSettingsType.InvokeMember("Section",
                                                                       BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic,
                                                                       null, null, new object[] { });
                        // Each lookup is checked in turn. If any type, instance or field is not
                        // found, nothing is changed and the method falls through to return false.
                        if (anInstance != null)
                        {
                            // Locate the private field on the instance that tells if unsafe header parsing is allowed
                            FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (aUseUnsafeHeaderParsing != null)
                            {
                                aUseUnsafeHeaderParsing.SetValue(anInstance, useUnsafe);
                                return true;
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
                // Unable to set the value; the caller carries on with the default setting
            }
            // The only way to reach true is the successful SetValue above. Every other path,
            // including one that throws, ends here.
            return false;
        }

        /// <summary>
        /// Every step runs whatever happened to the earlier ones. value is shared across all the
        /// calls and only receives each parsed reply. For the auto-white-balance and auto-exposure
        /// calls, the retry's result is discarded.
        /// </summary>
        private bool HttpSetVideoParamsAll_To_Defulat(string sip)
        {
            int value = 0;
            // Each setting is tried a second time if the first call returns false.
            bool bret = HttpSetAutoWb(sip, 0);
            if (!bret) HttpSetAutoWb(sip, 0);

            bret = HttpSetAutoExp(sip, 1);
            if (!bret) HttpSetAutoExp(sip, 1);

            bret = HttpSetCameraSetting(sip, "AntiFog=close&ColorToBlack=Color");
            if (!bret) bret = HttpSetCameraSetting(sip, "AntiFog=close&ColorToBlack=Color");

            // Each video parameter gets two tries on the cgi-bin endpoint. If both fail, it gets
            // one more on the /webs endpoint.
            bret = HttpSetVideoParams_To_Defulat(sip, BRIGHTNESS_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_To_Defulat(sip, BRIGHTNESS_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_IPCam_To_Defulat(sip, BRIGHTNESS_ID, ref value);

            bret = HttpSetVideoParams_To_Defulat(sip, CONTRAST_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_To_Defulat(sip, CONTRAST_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_IPCam_To_Defulat(sip, CONTRAST_ID, ref value);

            bret = HttpSetVideoParams_To_Defulat(sip, SATURATION_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_To_Defulat(sip, SATURATION_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_IPCam_To_Defulat(sip, SATURATION_ID, ref value);

            bret = HttpSetVideoParams_To_Defulat(sip, ACUTANCE_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_To_Defulat(sip, ACUTANCE_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_IPCam_To_Defulat(sip, ACUTANCE_ID, ref value);

            bret = HttpSetVideoParams_To_Defulat(sip, CHROMA_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_To_Defulat(sip, CHROMA_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_IPCam_To_Defulat(sip, CHROMA_ID, ref value);

            bret = HttpSetVideoParams_To_Defulat(sip, GAMMA_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_To_Defulat(sip, GAMMA_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_IPCam_To_Defulat(sip, GAMMA_ID, ref value);

            bret = HttpSetVideoParams_To_Defulat(sip, STRONGLIGHT_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_To_Defulat(sip, STRONGLIGHT_ID, ref value);
            if (!bret) bret = HttpSetVideoParams_IPCam_To_Defulat(sip, STRONGLIGHT_ID, ref value);
            // bret was overwritten at each step, so the result reflects only the STRONGLIGHT_ID
            // step. Failures in earlier steps do not change it.
            return bret;
        }
        #endregion

    }
}
