/*
 * Reads and writes a network camera's image settings, mostly through HTTP GET calls to CGI
 * endpoints on the camera. Each query builds a URL holding the action and the values returned by
 * Login. It sends a single HTTP/1.0 request with a fixed timeout and parses the reply, a set of
 * newline-separated key=value lines, into its ref parameters. HttpGetVideoParamsALl chooses which
 * queries to run from the selected player's device type and retries each failed query once;
 * GetVideoParamsAll forwards to it with the Pttp_IP_select address. GetVideoParamsExposure instead
 * reads a native struct through mOnvifLib and maps the exposure limit onto a 1–14 scale.
 */
using System;
using System.Windows.Forms;
using OpenCvSharp;
using System.Threading;
using System.IO;//實現inputmemorystream

using System.Management; //主機版可用
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Net;
using Newtonsoft.Json;
using System.Xml;//讀取onvif回傳的xml文件
using Microsoft.VisualBasic;
using Path = System.IO.Path;
using System.Net.Http;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        //Main 主程式

        bool HttpGetWB(string sIP, ref byte isAwb, ref ushort wbR, ref ushort wbG, ref ushort wbB)
        {
            // Fetches the white-balance state from awbparam_cgi. Only keys present in the reply
            // write their ref argument, so values the reply leaves out keep whatever the caller
            // passed in. The method returns true once the body has been read, even if no expected
            // key appeared. A timeout, a connection failure or a non-success status raised by
            // GetResponse ends in the catch, which returns false.
            try
            {
                // HttpWebRequest.Timeout is in milliseconds and bounds the wait for GetResponse.
                int Timeout = 2000;
                string requestUrl = "";
                requestUrl = $"http://{sIP}/cgi-bin/awbparam_cgi?action=get&user={Login("CameraUser")}&pwd={Login("CameraPassword")}";
                bool Runvalue = Glabal.SetAllowUnsafeHeaderParsing(true);
                //创建Web访问对象
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                //必须以GET方式请求
                myRequest.Method = "GET";
                //声明一个类型
                myRequest.ContentType = "text/html;charset=UTF-8";
                // With keep-alive off and HTTP/1.0, each query opens its own connection, which is
                // closed after the reply, so consecutive queries never share one.
                myRequest.KeepAlive = false;
                myRequest.ProtocolVersion = HttpVersion.Version10;
                myRequest.Timeout = Timeout;
                bool isLong = true;

                //返回内容
                HttpWebResponse HttpWResp = (HttpWebResponse)myRequest.GetResponse();
                // The second argument is detectEncodingFromByteOrderMarks, so the body is decoded
                // as UTF-8 unless it begins with a byte-order mark naming another encoding.
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isLong);

                string strResult = myStreamReader.ReadToEnd();

                // Splitting on '\n' alone leaves a trailing '\r' on each line when the camera ends
                // lines with CRLF; the parsing below has to cope with that.
                string[] keys = strResult.Split('\n');
                for (int i = 0; i < keys.Length; i++)
                {
                    // Every key test includes the '=', so a matched line always splits into at
                    // least two parts and values[1] is the field right after the key.
                    if (keys[i].StartsWith("AutoAwb="))
                    {
                        Console.WriteLine("test7777单个读取白平衡指令=" + keys[i].ToString());
                        // The '\r' is trimmed before the text comparison so "Auto\r" still
                        // matches; "auto" in any case gives 0 and any other word gives 1.
                        string[] values = keys[i].TrimEnd('\r').Split('=');
                        if (values[1].ToLower() == "auto")
                            isAwb = 0;
                        else
                            isAwb = 1;
                    }
                    else if (keys[i].StartsWith("AwbRed=") || keys[i].StartsWith("AwbRedS="))
                    {
                        // AwbRed and AwbRedS both feed wbR, so if a reply has both, the later line
                        // wins. Integer parsing accepts the trailing '\r' because the default
                        // style allows trailing white space, but text that does not parse or
                        // exceeds 65535 sets wbR to 0 rather than leaving it unchanged.
                        string[] values = keys[i].Split('=');
                        UInt16.TryParse(values[1], out wbR);
                    }
                    else if (keys[i].StartsWith("AwbGreen=") || keys[i].StartsWith("AwbGreenS="))
                    {
                        string[] values = keys[i].Split('=');
                        UInt16.TryParse(values[1], out wbG);
                    }
                    else if (keys[i].StartsWith("AwbBlue=") || keys[i].StartsWith("AwbBlueS="))
                    {
                        string[] values = keys[i].Split('=');
                        UInt16.TryParse(values[1], out wbB);
                    }
                }
                myStreamReader.Close();
                HttpWResp.Close();
                return true;
            }
            catch (Exception ex)
            {
                // The tag marks which query failed; the full exception text follows as a separate
                // log entry.
                writeLog($"Error106");
                writeLog(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads an upper gain bound from iris_cgi, which answers with a "Pan=" line. The request
        /// differs from HttpUSBCamer1200NetworkGetGainMin only in its Iris value and its longer
        /// 5000 ms timeout. MaxGain is written only when a Pan line is present; a value that does
        /// not parse sets it to 0. The method returns true whenever the reply was read, with or
        /// without that line.
        /// </summary>
        private bool HttpUSBCamer1200NetworkGetGainMax(string sIP, ref int MaxGain)
        {
            try
            {
                int Timeout = 5000;
                string requestUrl = "";
                requestUrl = $"http://{sIP}/cgi-bin/iris_cgi?action=get&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}&Iris=45827";
                bool Runvalue = Glabal.SetAllowUnsafeHeaderParsing(true);
                //创建Web访问对象
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                //必须以GET方式请求
                myRequest.Method = "GET";
                //声明一个类型
                myRequest.ContentType = "text/html;charset=UTF-8";
                myRequest.KeepAlive = false;
                myRequest.ProtocolVersion = HttpVersion.Version10;
                myRequest.Timeout = Timeout;
                bool isLong = true;

                //返回内容
                HttpWebResponse HttpWResp = (HttpWebResponse)myRequest.GetResponse();
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isLong);

                string strResult = myStreamReader.ReadToEnd();

                string[] keys = strResult.Split('\n');
                for (int i = 0; i < keys.Length; i++)
                {
                    if (keys[i].StartsWith("Pan="))
                    {
                        string[] values = keys[i].Split('=');
                        // The trailing '\r' left on the line is accepted by the integer parser as
                        // trailing white space.
                        Int32.TryParse(values[1], out MaxGain);
                    }
                }
                myStreamReader.Close();
                HttpWResp.Close();
                return true;
            }
            catch (Exception ex)
            {
                writeLog($"Error109");
                writeLog(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Same request as the maximum-gain query apart from the Iris value and a 2000 ms timeout;
        /// the Pan value lands in MinGain under the same rules.
        /// </summary>
        private bool HttpUSBCamer1200NetworkGetGainMin(string sIP, ref int MinGain)
        {
            try
            {
                int Timeout = 2000;
                string requestUrl = "";
                requestUrl = $"http://{sIP}/cgi-bin/iris_cgi?action=get&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}&Iris=45571";
                bool Runvalue = Glabal.SetAllowUnsafeHeaderParsing(true);
                //创建Web访问对象
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                //必须以GET方式请求
                myRequest.Method = "GET";
                //声明一个类型
                myRequest.ContentType = "text/html;charset=UTF-8";
                myRequest.KeepAlive = false;
                myRequest.ProtocolVersion = HttpVersion.Version10;
                myRequest.Timeout = Timeout;
                bool isLong = true;

                //返回内容
                HttpWebResponse HttpWResp = (HttpWebResponse)myRequest.GetResponse();
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isLong);

                string strResult = myStreamReader.ReadToEnd();

                string[] keys = strResult.Split('\n');
                for (int i = 0; i < keys.Length; i++)
                {
                    if (keys[i].StartsWith("Pan="))
                    {
                        // The '\r' is removed before splitting here, though the integer parser
                        // would accept it either way.
                        string[] values = keys[i].Replace("\r", "").Split('=');
                        Int32.TryParse(values[1], out MinGain);
                    }
                }
                myStreamReader.Close();
                HttpWResp.Close();
                return true;
            }
            catch (Exception ex)
            {
                writeLog($"Error109");
                writeLog(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Reads every image setting from one allvideoparam_cgi reply and is used for the
        /// USBCamer1200Network and IMX678 device types. Keys are tested in an else-if chain, and
        /// each key string includes its '=', so "ExpTime=" matches neither "ExpTimeS=" nor
        /// "MaxExpTime=", and "SubjectBrightness=" does not match "MaxSubjectBrightness=". Keys
        /// missing from the reply leave their ref argument as passed in. Byte-typed settings parse
        /// to 0 for text outside 0–255, for example "300".
        /// </summary>
        bool HttpUSBCamer1200NetworkGetVideoParameter(string sIP, ref byte isAEC, ref uint expValue, ref uint wExpTimeMax, ref int G3MaxExpTime, ref int ExpTimeS,
            ref byte isAwb, ref ushort wbR, ref ushort wbG, ref ushort wbB, ref byte BRIGHTNESS, ref byte MaxBrightness,
            ref int HUE, ref byte CONTRAST, ref byte SHARPNESS, ref byte GAMMA, ref byte SATURATION, ref byte Gain, string Wan_CameraIP)
        {
            // Declared before the try so that the using statements below can assign them and
            // dispose them even when parsing throws.
            HttpWebRequest myRequest = null;
            HttpWebResponse HttpWResp = null;
            StreamReader myStreamReader = null;
            try
            {
                // 3000 ms, between the 2000 ms of the lighter queries and the 5000 ms of the set
                // and maximum-gain requests.
                int Timeout = 3000;
                string requestUrl = "";
                requestUrl = $"http://{sIP}/cgi-bin/allvideoparam_cgi?action=get&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}";
                bool Runvalue = Glabal.SetAllowUnsafeHeaderParsing(true);
                //创建Web访问对象
                myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                //必须以GET方式请求
                myRequest.Method = "GET";
                //声明一个类型
                myRequest.ContentType = "text/html;charset=UTF-8";
                myRequest.KeepAlive = false;
                myRequest.ProtocolVersion = HttpVersion.Version10;
                myRequest.Timeout = Timeout;
                bool isLong = true;

                //返回内容
                using (HttpWResp = (HttpWebResponse)myRequest.GetResponse())
                using (myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isLong))
                {
                    string strResult = myStreamReader.ReadToEnd();

                    string[] keys = strResult.Split('\n');
                    for (int i = 0; i < keys.Length; i++)
                    {
                        // The key-to-parameter mapping is not one to one by name: MaxExpTime fills
                        // G3MaxExpTime, the plain ExpTime key fills wExpTimeMax, and ExpTimeS
                        // fills ExpTimeS, which later also sets expValue.
                        if (keys[i].StartsWith("MaxExpTime="))
                        {
                            string[] values = keys[i].Split('=');
                            Int32.TryParse(values[1], out G3MaxExpTime);
                        }
                        else if (keys[i].StartsWith("ExpTime="))
                        {
                            string[] values = keys[i].Split('=');
                            UInt32.TryParse(values[1], out wExpTimeMax);
                        }
                        else if (keys[i].StartsWith("ExpTimeS="))
                        {
                            string[] values = keys[i].Split('=');
                            Int32.TryParse(values[1], out ExpTimeS);
                        }
                        else if (keys[i].StartsWith("AutoExp="))
                        {
                            string[] values = keys[i].Split('=');
                            // Same convention as white balance: "auto" gives 0 and anything else
                            // gives 1; the '\r' is stripped before comparing.
                            if (values[1].ToString().ToLower().Replace("\r", "") == "auto")
                                isAEC = 0;
                            else
                                isAEC = 1;
                        }
                        else if (keys[i].StartsWith("AutoAwb="))
                        {
                            string[] values = keys[i].TrimEnd('\r').Split('=');
                            if (values[1].ToLower().Replace("\r", "") == "auto")
                                isAwb = 0;
                            else
                                isAwb = 1;
                        }

                        else if (keys[i].StartsWith("AwbRed=") || keys[i].StartsWith("AwbRedS="))
                        {
                            string[] values = keys[i].Split('=');
                            UInt16.TryParse(values[1], out wbR);
                        }
                        else if (keys[i].StartsWith("AwbGreen=") || keys[i].StartsWith("AwbGreenS="))
                        {
                            string[] values = keys[i].Split('=');
                            UInt16.TryParse(values[1], out wbG);
                        }
                        else if (keys[i].StartsWith("AwbBlue=") || keys[i].StartsWith("AwbBlueS="))
                        {
                            string[] values = keys[i].Split('=');
                            UInt16.TryParse(values[1], out wbB);
                        }
                        else if (keys[i].StartsWith("SubjectBrightness="))
                        {
                            // SubjectBrightness feeds BRIGHTNESS, and MaxSubjectBrightness below
                            // feeds MaxBrightness.
                            string[] values = keys[i].Split('=');
                            byte.TryParse(values[1], out BRIGHTNESS);
                        }
                        else if (keys[i].StartsWith("MaxSubjectBrightness="))
                        {
                            string[] values = keys[i].Split('=');
                            byte.TryParse(values[1], out MaxBrightness);
                        }
                        else if (keys[i].StartsWith("Contrast="))
                        {
                            string[] values = keys[i].Split('=');
                            byte.TryParse(values[1], out CONTRAST);
                        }
                        else if (keys[i].StartsWith("Saturation="))
                        {
                            string[] values = keys[i].Split('=');
                            byte.TryParse(values[1], out SATURATION);
                        }
                        else if (keys[i].StartsWith("Gamma="))
                        {
                            string[] values = keys[i].Split('=');
                            byte.TryParse(values[1], out GAMMA);
                        }
                        else if (keys[i].StartsWith("Chroma="))
                        {
                            // Chroma is parsed as an int into HUE, so negative values survive;
                            // Acutance below feeds SHARPNESS.
                            string[] values = keys[i].Split('=');
                            Int32.TryParse(values[1], out HUE);
                        }
                        else if (keys[i].StartsWith("Acutance="))
                        {
                            string[] values = keys[i].Split('=');
                            byte.TryParse(values[1], out SHARPNESS);
                        }
                        else if (keys[i].StartsWith("Gain="))
                        {
                            string[] values = keys[i].Split('=');
                            byte.TryParse(values[1], out Gain);
                        }
                    }
                    // expValue mirrors ExpTimeS after the loop. It therefore holds the parsed
                    // ExpTimeS, or the ExpTimeS passed in when the reply had no such line.
                    expValue = (uint)ExpTimeS;
                }
                return true;
            }
            catch (Exception ex)
            {
                writeLog($"Error109");
                writeLog(ex.ToString());
                return false;
            }
        }


        /// <summary>
        /// Reads brightness, contrast, saturation, gamma, hue and sharpness from videoparameter_cgi
        /// for device types other than the two served by allvideoparam_cgi. Brightness is read from
        /// a plain "Brightness=" key here, unlike the "SubjectBrightness=" key of the combined
        /// query. The timeout is 2000 ms.
        /// </summary>
        bool HttpGetVideoParameter(string sIP, ref byte BRIGHTNESS, ref int HUE, ref byte CONTRAST, ref byte SHARPNESS,
            ref byte GAMMA, ref byte SATURATION, bool directConnect, string Wan_CameraIP)
        {
            try
            {
                int Timeout = 2000;
                string requestUrl = "";
                requestUrl = $"http://{sIP}/cgi-bin/videoparameter_cgi?action=get&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}";

                if (directConnect == false)
                {
                    if (sIP.Contains(":") == false)
                    {//outside of LAN
                        requestUrl = requestUrl.Replace("/cgi-bin", ":" + GettoWanPort(MainForm.PortType.HTTP,Wan_CameraIP) + "/cgi-bin");
                    }
                }

                bool Runvalue = Glabal.SetAllowUnsafeHeaderParsing(true);
                //创建Web访问对象
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                //必须以GET方式请求
                myRequest.Method = "GET";
                //声明一个类型
                myRequest.ContentType = "text/html;charset=UTF-8";
                myRequest.KeepAlive = false;
                myRequest.ProtocolVersion = HttpVersion.Version10;
                myRequest.Timeout = Timeout;
                bool isLong = true;

                //返回内容
                HttpWebResponse HttpWResp = (HttpWebResponse)myRequest.GetResponse();
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isLong);

                string strResult = myStreamReader.ReadToEnd();

                string[] keys = strResult.Split('\n');
                for (int i = 0; i < keys.Length; i++)
                {
                    if (keys[i].StartsWith("Brightness="))
                    {
                        string[] values = keys[i].Split('=');
                        byte.TryParse(values[1], out BRIGHTNESS);
                    }
                    else if (keys[i].StartsWith("Contrast="))
                    {
                        string[] values = keys[i].Split('=');
                        byte.TryParse(values[1], out CONTRAST);
                    }
                    else if (keys[i].StartsWith("Saturation="))
                    {
                        string[] values = keys[i].Split('=');
                        byte.TryParse(values[1], out SATURATION);
                    }
                    else if (keys[i].StartsWith("Gamma="))
                    {
                        string[] values = keys[i].Split('=');
                        byte.TryParse(values[1], out GAMMA);
                    }
                    else if (keys[i].StartsWith("Chroma="))
                    {
                        string[] values = keys[i].Split('=');
                        Int32.TryParse(values[1], out HUE);
                    }
                    else if (keys[i].StartsWith("Acutance="))
                    {
                        string[] values = keys[i].Split('=');
                        byte.TryParse(values[1], out SHARPNESS);

                    }
                }
                myStreamReader.Close();
                HttpWResp.Close();
                return true;
            }
            catch (Exception ex)
            {
                writeLog($"Error109");
                writeLog(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Sends one setting change to camerasetting_cgi, using the enum member's name as the query
        /// key and the byte as its value; SetValue 3, for example, appends "&amp;&lt;member
        /// name&gt;=3". AntiFog is the exception: 0 sends "close" and any other value sends "open",
        /// the same words HttpGetCameraSetting reads back. The reply body is read and discarded, so
        /// true means only that the request completed without an exception.
        /// </summary>
        bool HttpSetCameraSetting(string sIP, AdjCameraSetting AdjcameraSetting, byte SetValue)
        {
            try
            {
                int Timeout = 5000; // 设置Timeout值
                string requestUrl = "";
                // The generic URL is built first and replaced below only when the setting is
                // AntiFog.
                requestUrl = $"http://{sIP}/cgi-bin/camerasetting_cgi?action=set&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}&{AdjcameraSetting.ToString()}={SetValue.ToString()}";
                if (AdjcameraSetting == AdjCameraSetting.AntiFog)
                {
                    if (SetValue == 0)
                        requestUrl = $"http://{sIP}/cgi-bin/camerasetting_cgi?action=set&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}&{AdjcameraSetting.ToString()}=close"; // 关闭AntiFog
                    else
                        requestUrl = $"http://{sIP}/cgi-bin/camerasetting_cgi?action=set&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}&{AdjcameraSetting.ToString()}=open"; // 开启AntiFog
                }
                bool Runvalue = Glabal.SetAllowUnsafeHeaderParsing(true);
                // 创建Web访问对象
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                // 必须以GET方式请求
                myRequest.Method = "GET";
                // 声明一个类型
                myRequest.ContentType = "text/html;charset=UTF-8";
                myRequest.KeepAlive = false;
                myRequest.ProtocolVersion = HttpVersion.Version10;
                myRequest.Timeout = Timeout;
                bool isLong = true;

                // 返回内容
                HttpWebResponse HttpWResp = (HttpWebResponse)myRequest.GetResponse();
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isLong);

                string strResult = myStreamReader.ReadToEnd();
                myStreamReader.Close();
                HttpWResp.Close();
                return true;
            }
            catch (Exception ex)
            {
                writeLog($"Error110");
                writeLog(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads the backlight-compensation level and the anti-fog state from camerasetting_cgi.
        /// ANTIFOG is preset to 99, so a reply without an AntiFog line reports 99, the same value
        /// as an explicit "null".
        /// </summary>
        bool HttpGetCameraSetting(string sIP, ref byte BLCLEVEL, ref byte ANTIFOG)
        {
            try
            {
                int Timeout = 2000;
                string requestUrl = "";
                ANTIFOG = 99;
                requestUrl = $"http://{sIP}/cgi-bin/camerasetting_cgi?action=get&channel=0&user={Login("CameraUser")}&pwd={Login("CameraPassword")}";
                bool Runvalue = Glabal.SetAllowUnsafeHeaderParsing(true);
                //创建Web访问对象
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                //必须以GET方式请求
                myRequest.Method = "GET";
                //声明一个类型
                myRequest.ContentType = "text/html;charset=UTF-8";
                myRequest.KeepAlive = false;
                myRequest.ProtocolVersion = HttpVersion.Version10;
                myRequest.Timeout = Timeout;
                bool isLong = true;

                //返回内容
                HttpWebResponse HttpWResp = (HttpWebResponse)myRequest.GetResponse();
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isLong);

                string strResult = myStreamReader.ReadToEnd();

                string[] keys = strResult.Split('\n');
                for (int i = 0; i < keys.Length; i++)
                {
                    // Contains is used here instead of StartsWith, so any line holding "BLC="
                    // anywhere, such as a longer key ending in BLC, also writes BLCLEVEL; the last
                    // matching line wins.
                    if (keys[i].Contains("BLC="))
                    {
                        string[] values = keys[i].Split('=');
                        byte.TryParse(values[1], out BLCLEVEL);
                    }
                    else if (keys[i].Contains("AntiFog="))
                    {
                        // Mapping after trimming '\r': "null" gives 99, "close" gives 0, and
                        // anything else, such as "open", gives 1.
                        string[] values = keys[i].TrimEnd('\r').Split('=');
                        if (values[1].ToLower() == "null")
                            ANTIFOG = 99;
                        else if (values[1].ToLower() == "close")
                            ANTIFOG = 0;
                        else
                            ANTIFOG = 1;
                    }
                    else if (keys[i].Contains("ColorToBlack="))
                    {
                    }
                }
                myStreamReader.Close();
                HttpWResp.Close();
                return true;
            }
            catch (Exception ex)
            {
                writeLog($"Error111");
                writeLog(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Gathers all image settings for the camera in the selected window. It first resets the
        /// before_* fields to -1 and presets isAwb to 1 and ANTIFOG to 99. It then chooses the
        /// queries from hw_Players[wnds.SelectedWindowIndex].nDeviceType and retries any query that
        /// returns false once. Parameters that no reply mentions keep their incoming or preset
        /// values.
        /// </summary>
        bool HttpGetVideoParamsALl(string sIP, ref byte isAEC, ref uint expValue, ref uint wExpTimeMax, ref byte isAwb, ref ushort wbR, ref ushort wbG, ref ushort wbB,
            ref byte BRIGHTNESS, ref byte MaxBrightness, ref int HUE, ref byte CONTRAST, ref byte SHARPNESS, ref byte GAMMA, ref byte SATURATION,
            ref byte AUTOBLC, ref byte BLCLEVEL, ref byte ANTIFOG, ref byte AGCLEVEL, ref int G3MaxExpTime, ref int ExpTimeS, ref byte Gain,
            bool directConnect, string WanCameraIP)
        {
            bool isValue = false;
            try
            {
                before_TeWBR_value = -1;
                before_TeWBG_Value = -1;
                before_TeWBB_Value = -1;
                before_TeExposure_Value = -1;
                before_TeBrightness_Value = -1;
                before_TeContrast_Value = -1;
                before_TeSaturation_Value = -1;
                before_BLC_Value = -1;
                before_TeHUE_Value = -1;
                before_TeGamma_Value = -1;
                before_TeSHARPNESS_Value = -1;
                // isAwb starts at 1, so it becomes 0 only when a reply reports automatic white
                // balance.
                isAwb = 1;
                ANTIFOG = 99;

                // USBCamer1200Network and IMX678 take everything from allvideoparam_cgi and then
                // read the gain bounds into the MaxGain and MinGain fields.
                if (hw_Players[wnds.SelectedWindowIndex].nDeviceType == DVS_MACHINE_TYPE.USBCamer1200Network || hw_Players[wnds.SelectedWindowIndex].nDeviceType == DVS_MACHINE_TYPE.IMX678)
                {
                    isValue = HttpUSBCamer1200NetworkGetVideoParameter(sIP, ref isAEC, ref expValue, ref wExpTimeMax, ref G3MaxExpTime, ref ExpTimeS,
                  ref isAwb, ref wbR, ref wbG, ref wbB, ref BRIGHTNESS, ref MaxBrightness, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref Gain, WanCameraIP);
                    if (!isValue)
                    {
                        isValue = HttpUSBCamer1200NetworkGetVideoParameter(sIP, ref isAEC, ref expValue, ref wExpTimeMax, ref G3MaxExpTime, 
                            ref ExpTimeS, ref isAwb, ref wbR, ref wbG, ref wbB, ref BRIGHTNESS, ref MaxBrightness, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref Gain, WanCameraIP);
                    }
                    // The &= operator always runs the gain query, and a failed gain query makes
                    // the result false even when the parameter query succeeded.
                    isValue &= HttpUSBCamer1200NetworkGetGainMax(sIP, ref MaxGain);
                    isValue &= HttpUSBCamer1200NetworkGetGainMin(sIP, ref MinGain);
                    System.Console.WriteLine("test1111-0=" + isAwb.ToString());
                }
                else 
                {
                    // Other device types query four endpoints in turn: exposure through
                    // HttpGetExp, then white balance, video parameters and camera settings.
                    isValue = HttpGetExp(sIP, ref isAEC, ref expValue, ref wExpTimeMax, ref G3MaxExpTime, ref ExpTimeS);
                    if (!isValue)
                        isValue = HttpGetExp(sIP, ref isAEC, ref expValue, ref wExpTimeMax, ref G3MaxExpTime, ref ExpTimeS);


                    // Each of these assignments replaces isValue, so the value returned comes from
                    // the camera-setting query and its retry.
                    isValue = HttpGetWB(sIP, ref isAwb, ref wbR, ref wbG, ref wbB);
                    if (!isValue)
                        isValue = HttpGetWB(sIP, ref isAwb, ref wbR, ref wbG, ref wbB);

                    isValue = HttpGetVideoParameter(sIP, ref BRIGHTNESS, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, directConnect, WanCameraIP);
                    if (!isValue)
                        isValue = HttpGetVideoParameter(sIP, ref BRIGHTNESS, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, directConnect, WanCameraIP);

                    isValue = HttpGetCameraSetting(sIP, ref BLCLEVEL, ref ANTIFOG);
                    if (!isValue)
                        isValue = HttpGetCameraSetting(sIP, ref BLCLEVEL, ref ANTIFOG);
                }

                return isValue;
            }
            catch (Exception ex)
            {
                // Returns whatever result had been gathered before the exception, false if no
                // query had finished yet.
                writeLog($"Error112");
                writeLog(ex.ToString());
                return isValue;
            }
        }
        /// <summary>
        /// Forwards to HttpGetVideoParamsALl with the Pttp_IP_select field as the camera address,
        /// passing every ref parameter through.
        /// </summary>
        bool GetVideoParamsAll(int mServerHandle, ref byte isAEC, ref uint expValue, ref uint wExpTimeMax, ref byte isAwb, ref ushort wbR, ref ushort wbG, ref ushort wbB,
                 ref byte BRIGHTNESS, ref byte MaxBrightness, ref int HUE, ref byte CONTRAST, ref byte SHARPNESS, ref byte GAMMA, ref byte SATURATION,
                 ref byte AUTOBLC, ref byte BLCLEVEL, ref byte ANTIFOG, ref byte AGCLEVEL, ref int G3MaxExpTime, ref int ExpTimeS, ref byte Gain,
                 bool directConnect, string Wan_CameraIP)
        {
            bool ret = HttpGetVideoParamsALl(Pttp_IP_select, ref isAEC, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB,
                ref BRIGHTNESS, ref MaxBrightness, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL,
                ref ANTIFOG, ref AGCLEVEL, ref G3MaxExpTime, ref ExpTimeS, ref Gain, directConnect, Wan_CameraIP);
            return ret;
        }


        /// <summary>
        /// Reads the exposure mode and exposure limit through mOnvifLib instead of HTTP. A zero
        /// handle returns false at once, and a nonzero status from GetServerConfig is treated as
        /// failure.
        /// </summary>
        bool GetVideoParamsExposure(nint mServerHandle, ref byte isAEC, ref int expValue)
        {
            if (mServerHandle == IntPtr.Zero)
                return false;

            HHSDK.VIDEO_IN_SENSOR_S IPANEVideoIn = new HHSDK.VIDEO_IN_SENSOR_S();
            // Len starts as the managed size of VIDEO_IN_SENSOR_S and is passed by reference. The
            // copy below uses whatever Len holds after the call, so the returned byte array must
            // be at least that long.
            uint Len = (uint)Marshal.SizeOf(IPANEVideoIn);
            uint rSize = 0;
            object rValue = new object();
            if (mOnvifLib.GetServerConfig((int)mServerHandle, HHSDK.MSG_GET_VIDEO_STANDARD, ref Len, ref rSize, out rValue) != 0)
                return false;
            byte[] Buffer = (byte[])rValue;
            // The bytes are copied into unmanaged memory so that PtrToStructure can lay them out
            // as the struct; the block is freed straight away and the pointer cleared.
            IntPtr TempBuf = Marshal.AllocHGlobal((int)Len);
            Marshal.Copy(Buffer, 0, TempBuf, (int)Len);
            IPANEVideoIn = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(TempBuf, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(TempBuf);
            TempBuf = IntPtr.Zero;
            rValue = null;

            IPANEVideoIn.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VIDEO_IN_SENSOR_EXP_MODE | HHSDK.VIDEO_IN_SENSOR_E.VIDEO_IN_SENSOR_EXP_LIMIT;

            // A second read of the same message; on success its struct supplies the returned
            // values, and on failure the method returns false.
            if (mOnvifLib.GetServerConfig((int)mServerHandle, HHSDK.MSG_GET_VIDEO_STANDARD, ref Len, ref rSize, out rValue) == 0)
            {
                Buffer = (byte[])rValue;
                TempBuf = Marshal.AllocHGlobal((int)Len);
                Marshal.Copy(Buffer, 0, TempBuf, (int)Len);
                IPANEVideoIn = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(TempBuf, typeof(HHSDK.VIDEO_IN_SENSOR_S));
                Marshal.FreeHGlobal(TempBuf);
                TempBuf = IntPtr.Zero;
                rValue = null;

                // isAEC is copied straight from byAutoExposureEx with no mapping.
                isAEC = IPANEVideoIn.byAutoExposureEx;

                // wExpTimeMax is bucketed onto 1–14, with each upper bound inclusive. Steps of 100
                // up to 1000 give 1–10, steps of 1000 up to 3000 give 11–12, 3000–5000 gives 13
                // and 5000–8000 gives 14. Examples: 250 gives 3, 1500 gives 11 and 4200 gives 13.
                // Values above 8000 match no branch and leave expValue as passed in.
                if (IPANEVideoIn.wExpTimeMax >= 0 && IPANEVideoIn.wExpTimeMax <= 100)
                    expValue = 1;
                else if (IPANEVideoIn.wExpTimeMax > 100 && IPANEVideoIn.wExpTimeMax <= 200)
                    expValue = 2;
                else if (IPANEVideoIn.wExpTimeMax > 200 && IPANEVideoIn.wExpTimeMax <= 300)
                    expValue = 3;
                else if (IPANEVideoIn.wExpTimeMax > 300 && IPANEVideoIn.wExpTimeMax <= 400)
                    expValue = 4;
                else if (IPANEVideoIn.wExpTimeMax > 400 && IPANEVideoIn.wExpTimeMax <= 500)
                    expValue = 5;
                else if (IPANEVideoIn.wExpTimeMax > 500 && IPANEVideoIn.wExpTimeMax <= 600)
                    expValue = 6;
                else if (IPANEVideoIn.wExpTimeMax > 600 && IPANEVideoIn.wExpTimeMax <= 700)
                    expValue = 7;
                else if (IPANEVideoIn.wExpTimeMax > 700 && IPANEVideoIn.wExpTimeMax <= 800)
                    expValue = 8;
                else if (IPANEVideoIn.wExpTimeMax > 800 && IPANEVideoIn.wExpTimeMax <= 900)
                    expValue = 9;
                else if (IPANEVideoIn.wExpTimeMax > 900 && IPANEVideoIn.wExpTimeMax <= 1000)
                    expValue = 10;
                else if (IPANEVideoIn.wExpTimeMax > 1000 && IPANEVideoIn.wExpTimeMax <= 2000)
                    expValue = 11;
                else if (IPANEVideoIn.wExpTimeMax > 2000 && IPANEVideoIn.wExpTimeMax <= 3000)
                    expValue = 12;
                else if (IPANEVideoIn.wExpTimeMax > 3000 && IPANEVideoIn.wExpTimeMax <= 5000)
                    expValue = 13;
                else if (IPANEVideoIn.wExpTimeMax > 5000 && IPANEVideoIn.wExpTimeMax <= 8000)
                    expValue = 14;

                // True once the second read succeeds, whether or not a bucket matched.
                return true;
            }
            else
                return false;
        }
    }
}
