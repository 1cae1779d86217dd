/*
 * Reads and sets camera values over HTTP GET requests to CGI endpoints on the device at the given
 * IP. The host, the values from MainForm.Login for "CameraUser" and "CameraPassword", and the
 * parameters all go in the query string. Each request first switches on unsafe header parsing
 * through Glabal, uses HTTP/1.0 with keep-alive off and a fixed timeout, and reads the whole body
 * as text. Replies are key=value lines. One reader keeps only Pan, Tilt and Iris as VideoDataType
 * entries in a Hashtable, and another turns every well-formed line into a JObject. Exceptions are
 * caught and turned into return values, not rethrown.
 */
using Veltetec.videoParam;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace Veltetec.Connect
{
    /// <summary>
    /// Holds one IP with its exposure values (AEC byte, exposure value, exposure time).
    /// </summary>
    class HttpArray
    {
        public string sIP;
        public byte isAEC;
        public uint expValue;
        public int ExpTimeS;

        /// <summary>
        /// Both static members belong to the type, so the program shares a single queue and a
        /// single length value.
        /// </summary>
        static public Queue<HttpArray> httpConnectArray = new Queue<HttpArray>();
        static public int HttpArrayLength = 2;
    }

    class HttpTools
    {
        /// <summary>
        /// 获取1200设备IP地址摄像机参数
        /// </summary>
        public static Hashtable HttpGet1200NetworkVideoParameter(string sIP, MainForm.Adjvideoparameter adjparam, int SetValue)
        {
            // Created before the try so the catch can return whatever was added before a failure;
            // an exception mid-parse yields a partial table, and an early one yields an empty
            // table.
            Hashtable pairs = new Hashtable();
            try
            {
                int timeout = 5000;
                string url = "";

                // adjparam.ToString() becomes the query key and SetValue its value. For example, a
                // name "Iris" with 5 ends the URL with "&Iris=5", next to action=get.
                url = "http://" + sIP + "/cgi-bin/iris_cgi?action=get&channel=0&user=" + MainForm.Login("CameraUser") + "&pwd=" + MainForm.Login("CameraPassword") + "&" + adjparam.ToString() + "=" + SetValue.ToString();

                // The returned flag is not used; the call only has to happen before the response
                // is parsed.
                bool flag = Glabal.SetAllowUnsafeHeaderParsing(true);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                // HTTP/1.0 with KeepAlive off closes the connection after each reply, so no
                // connection is reused between calls.
                request.ProtocolVersion = HttpVersion.Version10;
                // In milliseconds; if no response arrives in 5000 ms, GetResponse throws and the
                // catch returns the empty table.
                request.Timeout = timeout;

                // Passed to StreamReader as detectEncodingFromByteOrderMarks, so a byte order mark
                // in the body picks the decoding and UTF-8 is used otherwise.
                bool responseencoding = true;

                string strReceivedata;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader streamReceive = new StreamReader(response.GetResponseStream(), responseencoding))
                {
                    strReceivedata = streamReceive.ReadToEnd();
                }
                // Splits on '\n' only, so with CRLF endings each value keeps a trailing '\r'.
                // int.TryParse accepts that trailing whitespace, but stringData keeps it.
                string[] strdata = strReceivedata.Split('\n');
                for (int i = 0; i < strdata.Length; i++)
                {
                    // A fresh instance per line, so entries in the table never share one object.
                    VideoDataType data = new VideoDataType();
                    // Pan must start the line, while Tilt and Iris only need to appear in it, so a
                    // line such as "XIris=3" is also stored as Iris.
                    if (strdata[i].StartsWith("Pan="))
                    {
                        string[] Pan = strdata[i].Split('=');
                        // If the text is not an integer, TryParse leaves intData at 0 and only
                        // stringData holds the raw text.
                        int.TryParse(Pan[1], out data.intData);
                        data.stringData = Pan[1];
                        // Hashtable.Add throws on a duplicate key, so a second Pan line ends the
                        // loop through the catch, and the first Pan is returned.
                        pairs.Add("Pan", data);
                    }
                    else if (strdata[i].Contains("Tilt="))
                    {
                        string[] Tilt = strdata[i].Split('=');
                        int.TryParse(Tilt[1], out data.intData);
                        data.stringData = Tilt[1];
                        pairs.Add("Tilt", data);
                    }
                    else if (strdata[i].Contains("Iris="))
                    {
                        string[] Iris = strdata[i].Split('=');
                        int.TryParse(Iris[1], out data.intData);
                        data.stringData = Iris[1];
                        pairs.Add("Iris", data);
                    }
                    else if (strdata[i].StartsWith("SerialNo="))
                    {
                        string[] SerialNo = strdata[i].Split('=');
                        //1200设备串口号用不上
                    }
                }
                return pairs;

            }
            catch (Exception e)
            {
                // Only the stack trace is printed, not the message.
                Console.WriteLine(e.StackTrace);
                return pairs;
            }
        }

        /// <summary>
        /// 设置1200设备IP地址摄像机参数
        /// </summary>
        public static bool HttpSet1200NetworkPanValue(string sIP, int newPan)
        {

            try
            {
                // 7000 ms, longer than the 5000 ms used by the reads.
                int timeout = 7000;
                string url = "";

                // Each call sends the fixed Iris value 32769 with the new Pan in the same set
                // request.
                url = "http://" + sIP + "/cgi-bin/iris_cgi?action=set&channel=0&user=" + MainForm.Login("CameraUser") + "&pwd=" + MainForm.Login("CameraPassword") + "&Iris=32769&Pan=" + newPan;

                bool flag = Glabal.SetAllowUnsafeHeaderParsing(true);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = timeout;

                bool responseencoding = true;

                string strReceivedata;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader streamReceive = new StreamReader(response.GetResponseStream(), responseencoding))
                {
                    strReceivedata = streamReceive.ReadToEnd();
                }
                string[] strdata = strReceivedata.Split('\n');
                // True only means a response with a success status came back, since GetResponse
                // throws on error statuses and timeouts. The body is read but not checked.
                return true;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 获取1200视频参数
        /// </summary>
        public static (bool success, JObject jsonResult) HttpUSBCamera1200NetworkGetPropertyInfoAsync(string ipAddress)
        {
            try
            {
                // The call runs on the caller's thread and blocks until the reply arrives or this
                // 5000 ms timeout ends.
                int timeout = 5000;
                string url = string.Format("http://" + ipAddress + "/cgi-bin/propertyinfo_cgi?action=get&channel=0&user=" + MainForm.Login("CameraUser") + "&pwd=" + MainForm.Login("CameraPassword")); ;

                bool flag = Glabal.SetAllowUnsafeHeaderParsing(true);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = timeout;

                bool responseencoding = true;

                string strReceivedata;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader streamReceive = new StreamReader(response.GetResponseStream(), responseencoding))
                {
                    strReceivedata = streamReceive.ReadToEnd();
                }

                // Every key=value line in the body becomes one JSON property.
                JObject jsonResult = ParseKeyValueToJObject(strReceivedata);

                return (true, jsonResult); // 返回转换后的 JSON
            }
            catch (Exception ex)
            {
                // On any failure the caller gets (false, null), so check success before using the
                // JObject.
                Console.WriteLine("Error: " + ex.Message);
                return (false, null);
            }
        }

        private static JObject ParseKeyValueToJObject(string input)
        {
            JObject jsonResult = new JObject();
            // Splitting on both '\r' and '\n' with empty entries removed handles LF and CRLF
            // alike, and drops blank lines.
            string[] entries = input.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string entry in entries)
            {
                string[] parts = entry.Split('=');
                // Lines with no '=' or more than one are skipped, e.g. "a=b=c" gives three parts
                // and is dropped.
                if (parts.Length == 2)
                {
                    string key = parts[0].Trim();
                    string value = parts[1].Trim();

                    // 尝试将值转换为整型
                    if (int.TryParse(value, out int intValue))
                    {
                        // The indexer assigns rather than adds, so a repeated key keeps its last
                        // value. Example: "Zoom=12\r\nMode=auto" gives {"Zoom":12,"Mode":"auto"}.
                        jsonResult[key] = intValue; // 存储为整数类型
                    }
                    else
                    {
                        jsonResult[key] = value; // 保留为字符串类型
                    }
                }
            }

            return jsonResult;
        }
    }
}
