/*
 * Builds camera CGI URLs carrying the user and password values returned by MainForm.Login, sends
 * them as blocking HTTP/1.0 GET requests, and reads or sets video stream resolutions. Both
 * requesting methods go through BuildGetUrl or BuildSetUrl, then BuildUrl, then GetResult.
 * GetVideSize reads the videocoding settings as key=value lines and turns Resolution1 or
 * Resolution2 into a width and height. A Resolution2 sent as a code instead of W*H is resolved
 * through resolutionMap, keyed first by the main stream size and then by the code. SetSubVideSize
 * writes code 1, the same code isResolution2OKForEdof checks against.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Veltetec.HttpClinet
{
    public class IPCHttpService
    {
        public static class CONSTANTS
        {
            public const string CGI_VIDEOCODING = "videocoding_cgi";
            public const string PARAM_RESOLUTION_1 = "Resolution1";
            public const string PARAM_RESOLUTION_2 = "Resolution2";
        }

        /// <summary>
        /// Width and height pair with value equality, so Size values built separately still find
        /// the same resolutionMap entry.
        /// </summary>
        private struct Size {
            public int width;
            public int height;

            public Size(int w, int h) {
                this.width = w;
                this.height = h;
            }

            public override bool Equals(object obj) {
                if (obj is Size) {
                    Size other = (Size)obj;
                    return this.width == other.width && this.height == other.height;
                }

                return false;
            }

            /// <summary>
            /// For example, 1920x1080 hashes to (17*23+1920)*23+1080 = 54233.
            /// </summary>
            public override int GetHashCode() {
                var hash = 17;
                hash = hash * 23 + width.GetHashCode();
                hash = hash * 23 + height.GetHashCode();
                return hash;
            }
        }

        private static readonly Dictionary<int, Size> resolutionMapForWideRatio = new Dictionary<int, Size>
        {
            { 0, new Size(1080, 608) },
            { 1, new Size(1280, 720) },
            { 2, new Size(1920, 1080) }
        };

        private static readonly Dictionary<int, Size> resolutionMapForStandRatio = new Dictionary<int, Size>
        {
            { 0, new Size(810, 608) },
            { 1, new Size(1024, 768) },
            { 2, new Size(1600, 1200) }
        };

        /// <summary>
        /// Picks a code table by main stream size: the four 4:3 sizes use the standard table and
        /// the two 16:9 sizes use the wide one.
        /// </summary>
        private static readonly Dictionary<Size, Dictionary<int, Size>> resolutionMap = new Dictionary<Size, Dictionary<int, Size>>
        {
            { new Size(5184, 3888), resolutionMapForStandRatio },
            { new Size(2880, 2160), resolutionMapForStandRatio },
            { new Size(4000, 3000), resolutionMapForStandRatio },
            { new Size(1600, 1200), resolutionMapForStandRatio },
            { new Size(3840, 2160), resolutionMapForWideRatio },
            { new Size(1920, 1080), resolutionMapForWideRatio }
        };

        private const int SUB_RESOLUTION2_FLAG = 1;

        public static bool isResolution2OKForEdof(int width, int height)
        {
            // Only height is compared, so 1024x768 and 1280x720 pass and 1920x1080 does not.
            if (height == resolutionMapForStandRatio[SUB_RESOLUTION2_FLAG].height || height == resolutionMapForWideRatio[SUB_RESOLUTION2_FLAG].height)
                return true;
            else
                return false;
        }

        public static string BuildGetUrl(string ip, string cgi)
        {
            return BuildGetUrl(ip, cgi, true);
        }

        public static string BuildGetUrl(string ip, string cgi, bool newPwd)
        {
            return BuildUrl(ip, cgi, "get", newPwd);
        }

        public static string BuildSetUrl(string ip, string cgi, Dictionary<string, string> param)
        {
            return BuildSetUrl(ip, cgi, true, param);
        }

        public static string BuildSetUrl(string ip, string cgi, bool newPwd, Dictionary<string, string> param)
        {
            return BuildUrl(ip, cgi, "set", newPwd, param);
        }

        public static string BuildUrl(string ip, string cgi, string action, bool newPwd)
        {
            return BuildUrl(ip, cgi, action, newPwd, null);
        }

        public static string BuildUrl(string ip, string cgi, string action, bool newPwd, Dictionary<string, string> param)
        {
            var paramStr = param == null ? "" : "&" + string.Join("&", param.Select(kvp => kvp.Key + "=" + kvp.Value));
            var pwd = newPwd ? MainForm.Login("CameraPassword") : MainForm.Login("CameraOldPassword");
            return "http://" + ip + "/cgi-bin/" + cgi + "?action=" + action + "&channel=0&user=" + MainForm.Login("CameraUser") + "&pwd=" + pwd + paramStr;
        }

        public static string GetResult(string url, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            request.KeepAlive = false;
            request.ProtocolVersion = HttpVersion.Version10;
            request.Timeout = timeout;
            // Passed as detectEncodingFromByteOrderMarks, so the body is read as UTF-8 unless a
            // byte order mark says otherwise.
            bool encoding = true;
            // GetResponse throws on a timeout or an error status, and the exception reaches the
            // caller's catch.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }

        public static bool SetSubVideSize(string ip)
        {
            try
            {
                var param = new Dictionary<string, string>();
                param.Add(CONSTANTS.PARAM_RESOLUTION_2, SUB_RESOLUTION2_FLAG.ToString());

                String url = BuildSetUrl(ip, CONSTANTS.CGI_VIDEOCODING, true, param);
                // Success means only that the request returned without throwing.
                string res = GetResult(url, 2000);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public static bool GetVideSize(int mode, string ip, bool newPwd, int timeOut, ref int w, ref int h, ref bool newFW)
        {
            bool isGetVideSizeOk = false;
            string res = "";
            newFW = false;

            try
            {
                var url = BuildGetUrl(ip, CONSTANTS.CGI_VIDEOCODING, newPwd);
                res = GetResult(url, timeOut);
                // Each line containing '=' keeps its key and the text up to the next '='. A
                // repeated key makes Add throw, which ends in the catch and a false result.
                string[] array = res.Split('\n');
                int resolution1_1 = 0;
                int resolution1_2 = 0;
                Dictionary<string, string> dict = new Dictionary<string, string>();
                for (int j = 0; j < array.Length; j++)
                {
                    var arrValues = array[j].Split('=');
                    if (arrValues.Length > 1)
                    {
                        dict.Add(arrValues[0], arrValues[1]);
                    }
                }
                // The main stream size is read for every mode because a coded Resolution2 needs
                // it; without the key it stays 0x0.
                if (dict.ContainsKey(CONSTANTS.PARAM_RESOLUTION_1))
                {
                    IPCam_ReadResToInt(dict[CONSTANTS.PARAM_RESOLUTION_1], ref resolution1_1, ref resolution1_2);
                }
                // mode 0 selects Resolution1 and any other value selects Resolution2. A missing
                // key throws and returns false through the catch.
                var paramKey = (mode == 0) ? CONSTANTS.PARAM_RESOLUTION_1 : CONSTANTS.PARAM_RESOLUTION_2;
                var resstr = dict[paramKey];
                if (resstr.Contains("*")) {
                    IPCam_ReadResToInt(resstr, ref w, ref h);
                }
                else if (paramKey == CONSTANTS.PARAM_RESOLUTION_2)
                {
                    // For example, Resolution1=1920*1080 and Resolution2=1 give 1280x720 and set
                    // newFW. An unknown main size gives 0x0, which is still reported as success.
                    var mapedRes = GetSubResolution(resolution1_1, resolution1_2, int.Parse(resstr));
                    w = mapedRes.width;
                    h = mapedRes.height;
                    newFW = true;
                }
                else
                {
                    return false;
                }
                isGetVideSizeOk = true;
            }
            catch (Exception ex)
            {
                tools.LogHelper.Error("IPCHttpService GetVideSize " + ex.ToString());
                return isGetVideSizeOk;
            }
            return isGetVideSizeOk;
        }

        /// <summary>
        /// For example, "2880*2160" sets w=2880 and h=2160. Text without '*' or with non-digits
        /// throws.
        /// </summary>
        public static void IPCam_ReadResToInt(string res, ref int w, ref int h)
        {
            string[] array = res.Split('*');
            w = int.Parse(array[0]);
            h = int.Parse(array[1]);
        }

        /// <summary>
        /// An unknown main size or code returns 0x0 instead of throwing.
        /// </summary>
        private static Size GetSubResolution(int w, int h, int subCode)
        {
            Size ret;
            try
            {
                ret = resolutionMap[new Size(w, h)][subCode];
            }
            catch (Exception e)
            {
                ret = new Size(0, 0);
            }
            return ret;
        }
    }
}
