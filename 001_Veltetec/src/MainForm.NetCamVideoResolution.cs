/*
 * Reads and changes a network camera's video resolution through HTTP GET calls to its CGI
 * endpoints. The read method fetches a comma-separated resolution list and normalizes each entry.
 * It turns each entry into width and height with SSSSReadResToInt and raises the shared preview
 * maximum in AppSetZentatoId.Variables. It reports the first entry and its aspect through ref
 * parameters and fills a combo box with "4:3" and "16:9" labels. The two set methods map a
 * selection, either an aspect label or a "W*H" string, to a target resolution and send it with the
 * camera credentials from Login.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm
    {
        /// <summary>
        /// Returns true once the list is read and parsed, and false after logging any exception
        /// from the request or the parsing. When the exception comes from the request, the combo
        /// box keeps its previous items, because it is cleared only after the response has been
        /// read.
        /// </summary>
        private bool HttpGet1200NetworkVideoRes(string sIP, ComboBoxEx combox, ref string selectedPrs, ref string prs_ss, bool directConnect, string Wan_CameraIP, DVS_MACHINE_TYPE ExpType_)
        {
            try
            {
                string RESULT_DATA = "";
                if (RESULT_DATA == "")
                {
                    int nTimeout = 5000;

                    string strPostURI = "";

                    strPostURI = "http://" + sIP + "/cgi-bin/mainresolution_cgi";

                    if (directConnect == false && !sIP.Contains(":"))
                    {
                        strPostURI = strPostURI.Replace("/cgi-bin", ":" + GettoWanPort(PortType.HTTP, Wan_CameraIP).ToString() + "/cgi-bin");
                    }

                    bool Glabal__wrapped__2_0_ = Glabal.SetAllowUnsafeHeaderParsing(true);

                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(strPostURI);
                    webRequest.Method = "GET";
                    webRequest.ContentType = "text/html;charset=UTF-8";
                    webRequest.KeepAlive = false;
                    // HTTP/1.0 with KeepAlive off opens a new connection for each call. The 5000
                    // ms timeout applies to GetResponse.
                    webRequest.ProtocolVersion = System.Net.HttpVersion.Version10;
                    webRequest.Timeout = nTimeout;

                    bool isTestEnv = true;
                    HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                    // The true argument lets StreamReader pick the encoding from a byte-order mark
                    // if the body starts with one.
                    StreamReader resultReader = new StreamReader(webResponse.GetResponseStream(), isTestEnv);

                    RESULT_DATA = resultReader.ReadToEnd();
                }

                // Only aspect labels go into the combo box. The resolution strings themselves are
                // never added.
                combox.Items.Clear();

                // 문자열 배열로 반환
                string[] splitRes = RESULT_DATA.Split(',');
                for (int i = 0; i < splitRes.Length; i++)
                {
                    // "F" becomes a space so that an entry such as "1920*1080F30" reaches the
                    // parser as "1920*1080 30". The parser then cuts it at the space. Set1200
                    // reverses this mapping for IMX174_1.
                    splitRes[i] = splitRes[i].Replace("F", " ");
                    splitRes[i] = splitRes[i].Replace("\r\n", "");
                    // Entries without any width/height separator, such as empty strings, are
                    // skipped entirely.
                    if (splitRes[i].Contains("X") == true || splitRes[i].Contains("*") == true || splitRes[i].Contains("×") == true || splitRes[i].Contains("x") == true)
                    {
                        int w2 = 0;
                        int h2 = 0;

                        SSSSReadResToInt(splitRes[i], ref w2, ref h2);
                        // This is a running maximum that is never lowered here, so it keeps the
                        // widest size seen across calls. For example, entries 1920*1080 and then
                        // 3840*2160 leave it at 3840x2160.
                        if (w2 > AppSetZentatoId.Variables.UsbMax_PreviewRes_Width)
                        {
                            AppSetZentatoId.Variables.UsbMax_PreviewRes_Width = w2;
                            AppSetZentatoId.Variables.UsbMax_PreviewRes_Height = h2;
                        }

                        // The first entry is taken as the current resolution and is not used to
                        // build the label list.
                        if (i == 0)
                        {
                            selectedPrs = splitRes[i];
                            // A ratio above 1.5 counts as 16:9. For 1920/1080 ≈ 1.78 the result is
                            // "16:9", and for 1600/1200 ≈ 1.33 it is "4:3". If parsing left h2 at
                            // 0, 0/0 gives NaN and yields "4:3", while a nonzero width gives
                            // Infinity and yields "16:9".
                            double res1 = (double)w2 / (double)h2;
                            if (res1 > 1.5)
                            {
                                prs_ss = "16:9";
                            }
                            else
                            {
                                prs_ss = "4:3";
                            }
                        }
                        else
                        {
                            // The label is chosen from the leading width digits alone. 4000, 2592,
                            // 2880 and 1600 add "4:3", 3840 and 1920 add "16:9", and any other
                            // width adds nothing.
                            if (splitRes[i].StartsWith("4000") == true || splitRes[i].StartsWith("2592") == true || splitRes[i].StartsWith("2880") == true || splitRes[i].StartsWith("1600") == true)
                            {
                                bool Neworl43 = false;
                                // The scan keeps each label to at most one entry in the combo box.
                                for (int j = 0; j < combox.Items.Count; j++)
                                {
                                    if (combox.Items[j].ToString() == "4:3")
                                    {
                                        Neworl43 = true;
                                        break;
                                    }
                                }
                                if (Neworl43 == false)
                                    combox.Items.Add("4:3");
                            }
                            else if (splitRes[i].StartsWith("3840") == true || splitRes[i].StartsWith("1920") == true)
                            {
                                bool Neworl16 = false;
                                for (int j = 0; j < combox.Items.Count; j++)
                                {
                                    if (combox.Items[j].ToString() == "16:9")
                                    {
                                        Neworl16 = true;
                                        break;
                                    }
                                }
                                if (Neworl16 == false)
                                    combox.Items.Add("16:9");
                            }

                        }
                    }
                }

                return true;
            }
            catch (Exception ex) { writeLog("Error108"); writeLog(ex.ToString()); return false; }
        }

        /// <summary>
        /// Parse errors are swallowed. Any value already assigned stays, so w can be set while h
        /// keeps the caller's value. Callers pass 0 in both.
        /// </summary>
        public void SSSSReadResToInt(string res, ref int w, ref int h)
        {
            try
            {
                // A frame-rate suffix after "P" or a space is dropped first: "1920*1080P30"
                // becomes "1920*1080". A string with neither character is left whole.
                string[] res_ = res.Split(new char[] { 'P', ' ' });
                if (res_.Length >= 2)
                {
                    res = res_[0];
                }

                // ':' is among the separators, so an aspect label also parses: "16:9" gives w=16
                // and h=9. The set methods depend on this to tell labels apart from real sizes.
                string[] packetData = res.Split(new char[] { '*', 'X', '×', 'x', ':' });
                w = int.Parse(packetData[0]);
                h = int.Parse(packetData[1]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Success means only that GetResponse returned without throwing. The response body is read
        /// but not inspected.
        /// </summary>
        private bool HttpSet2000NetworkVideoRes(string sIP, string selectedPrs, DVS_MACHINE_TYPE nDeviceType2)
        {
            try
            {
                // This method allows only 300 ms for the request, while the other two allow 5000
                // ms.
                int nTimeout = 300;
                string strPostURI = "";

                int w2 = 0;
                int h2 = 0;
                SSSSReadResToInt(selectedPrs, ref w2, ref h2);

                // "4:3" maps to 5184*3888 and "16:9" to 3840*2160. Any other selection is sent
                // back as its parsed "W*H". If parsing fails, that becomes "0*0".
                if (w2 == 4 && h2 == 3)
                {
                    strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=5184*3888";
                }
                else if (w2 == 16 && h2 == 9)
                {
                    strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=3840*2160";
                }
                else
                {
                    strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=" + w2.ToString() + "*" + h2.ToString();
                }
                // The console line masks the password by replacing the exact "pwd=" value before
                // printing.
                Console.WriteLine("test1111-99-=" + strPostURI.Replace("pwd=" + Login("CameraPassword"), "pwd=***"));
                bool Glabal__wrapped__0_ = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(strPostURI);
                webRequest.Method = "GET";
                webRequest.ContentType = "text/html;charset=UTF-8";
                webRequest.KeepAlive = false;
                webRequest.ProtocolVersion = System.Net.HttpVersion.Version10;
                webRequest.Timeout = nTimeout;

                bool isTestEnv = true;
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                StreamReader resultReader = new StreamReader(webResponse.GetResponseStream(), isTestEnv);

                string RESULT_DATA = resultReader.ReadToEnd();
                return true;
            }

            catch (Exception ex) { writeLog("Error108"); writeLog(ex.ToString()); return false; }
        }

        /// <summary>
        /// The target string depends on the device type. Like the other set method, it returns true
        /// once a response arrives and false after logging an exception.
        /// </summary>
        private bool HttpSet1200NetworkVideoRes(string sIP, string selectedPrs, DVS_MACHINE_TYPE nDeviceType2)
        {
            try
            {
                int nTimeout = 5000;
                string strPostURI = "";
                int w2 = 0;
                int h2 = 0;

                // For IMX174_1 the selection is sent as-is after "×" is turned into "*" and spaces
                // into "F". For example, "1920×1200 30" is sent as "1920*1200F30", matching the
                // format the read method undoes.
                if (nDeviceType2 == DVS_MACHINE_TYPE.IMX174_1)
                {
                    selectedPrs = selectedPrs.Replace("×", "*");
                    selectedPrs = selectedPrs.Replace(" ", "F");
                    strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=" + selectedPrs;
                }
                else if (nDeviceType2 == DVS_MACHINE_TYPE.IMX678)
                {
                    SSSSReadResToInt(selectedPrs, ref w2, ref h2);
                    // On IMX678, "4:3" maps to 2880*2160 and "16:9" to 3840*2160. Other selections
                    // pass through as parsed "W*H".
                    if (w2 == 4 && h2 == 3)                       
                    {
                        strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=2880*2160";
                    }
                    else if (w2 == 16 && h2 == 9)
                    {
                        strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=3840*2160";
                    }
                    else
                    {
                        strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=" + w2.ToString() + "*" + h2.ToString();
                    }
                }
                else
                {
                    SSSSReadResToInt(selectedPrs, ref w2, ref h2);
                    // Every other device type maps "4:3" to 4000*3000 and "16:9" to 3840*2160.
                    // These widths match the prefixes the read method groups under each label.
                    if (w2 == 4 && h2 == 3)
                    {
                        strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=4000*3000";
                    }
                    else if (w2 == 16 && h2 == 9)
                    {
                        strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=3840*2160";
                    }
                    else
                    {
                        strPostURI = "http://" + sIP + "/cgi-bin/videocoding_cgi?action=set&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&Resolution1=" + w2.ToString() + "*" + h2.ToString();
                    }
                }

                Console.WriteLine("test1111-99-=" + strPostURI.Replace("pwd=" + Login("CameraPassword"), "pwd=***"));
                bool Glabal__wrapped__1_ = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(strPostURI);
                webRequest.Method = "GET";
                webRequest.ContentType = "text/html;charset=UTF-8";
                webRequest.KeepAlive = false;
                webRequest.ProtocolVersion = System.Net.HttpVersion.Version10;
                webRequest.Timeout = nTimeout;

                bool isTestEnv = true;
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                StreamReader resultReader = new StreamReader(webResponse.GetResponseStream(), isTestEnv);

                // The body is read but not checked. Only an exception from the request or the read
                // makes the method report failure.
                string RESULT_DATA = resultReader.ReadToEnd();
                return true;
            }

            catch (Exception ex) { writeLog("Error108"); writeLog(ex.ToString()); return false; }
        }
    }
}
