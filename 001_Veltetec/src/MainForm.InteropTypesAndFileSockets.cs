/*
 * Declares nested types of MainForm: two socket workers that move files over TCP, plus interop
 * structs, enums, delegates and plain data holders. work.main reads a length-prefixed header from
 * the already connected mySocket and splits it on '#'. It picks a target under
 * Variables._filePath, checks that path with EnsureInsideFolder and streams the announced number
 * of bytes into it. It then closes the socket, stores the saved path and sender name in Variables,
 * and sends WM_SendFileOK to Handle_. sendfile_to_app.main does the outgoing direction on port
 * 5159, sending ten-digit lengths before the name and the file. Both workers swallow every
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;

using KoDrawLib;

using Veltetec.Connect;
using static csPublish.HHSDK;
using System.Drawing.Drawing2D;
using System.Net.Http.Headers;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Printing;

using NPOI.SS.UserModel;
using Veltetec.oComponent;

using File = System.IO.File;
using JsonString = System.String;
using Label = System.Windows.Forms.Label;
using TextBox = System.Windows.Forms.TextBox;
using AppSetZentatoId;
using Veltetec.oTool;
using Microsoft.Win32;
using AForge.Controls;

#pragma warning disable SYSLIB0013 // Uri.EscapeUriString 已过时
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        private partial class work
        {
            /// <summary>
            /// Each length field is read as VERTRES bytes of UTF-8 digits, converted with
            /// Convert.ToInt32 and used to size the next buffer. The header then selects one of
            /// four save layouts. Any exception ends in the empty catch, so no WM_SendFileOK is
            /// sent for that transfer. This covers a non-numeric length, a header with too few '#'
            /// fields, an IOException from EnsureInsideFolder or a socket error.
            /// </summary>
            public void main()
            {
                try
                {
                    var tempBuffer = new byte[VERTRES];
                    mySocket.Receive(tempBuffer);

                    var len_ = new StringBuilder();
                    len_.Length = 0;
                    len_.Append(Encoding.UTF8.GetString(tempBuffer));
                    // Leading zeros are accepted, so "0000000042" gives 42. Header bytes that a
                    // Receive did not fill stay zero and decode to '\0' characters, which
                    // Convert.ToInt32 rejects.
                    int value_len_ = Convert.ToInt32(len_.ToString());

                    // The header buffer is exactly value_len_ bytes, and result keeps the count
                    // actually received.
                    tempBuffer = new byte[value_len_];
                    result = mySocket.Receive(tempBuffer);

                    var name_ = new StringBuilder();
                    name_.Length = 0;
                    name_.Append(Encoding.UTF8.GetString(tempBuffer));
                    // Field [0] is used as the file name by every branch except Picture, and field
                    // [1] names the sender or folder. When there are at least four fields, field
                    // [3] selects the kind of upload. For example, "a.png#s1" has two fields and
                    // takes the first branch.
                    var strarence = name_.ToString().Split('#');
                    // With fewer than four fields, the extension of field 0 decides the target. An
                    // image is saved directly into _filePath; anything else is saved into a
                    // subfolder named after field 1.
                    if (strarence.Length < 4)
                    {
                        var filename = new StringBuilder();
                        filename.Length = 0;
                        filename.Append(System.IO.Path.GetExtension(strarence[0].ToString()));
                        // The comparison is case-insensitive through ToLower, so ".PNG" matches.
                        // ".jpeg" and ".tif" do not match and fall to the subfolder branch.
                        if ((filename.ToString().ToLower() == ".jpg") ||
                                            filename.ToString().ToLower() == ".png" ||
                                            filename.ToString().ToLower() == ".bmp" ||
                                            filename.ToString().ToLower() == ".tiff")
                        {

                            //添加到学科目目录
                            var _filePath_ = new StringBuilder();
                            _filePath_.Length = 0;
                            // The root folder is created if it is absent, and field 0 is joined to
                            // it with no subfolder.
                            _filePath_.Append(AppSetZentatoId.Variables._filePath);
                            if (!Directory.Exists(_filePath_.ToString()))
                                Directory.CreateDirectory(_filePath_.ToString());
                            var _SavePath_ = new StringBuilder();
                            _SavePath_.Length = 0;
                            _SavePath_.Append(_filePath_.ToString() + "\\" + strarence[0].ToString());
                            // Throws IOException when field 0 climbs out of _filePath, for example
                            // "..\x.jpg". This happens before the file length is read and before
                            // any file is opened.
                            EnsureInsideFolder(_filePath_.ToString(), _SavePath_.ToString());

                            // Second length header: the number of file bytes that follow.
                            tempBuffer = new byte[VERTRES];
                            mySocket.Receive(tempBuffer);
                            var docFileLen = new StringBuilder();
                            docFileLen.Length = 0;
                            docFileLen.Append(Encoding.UTF8.GetString(tempBuffer));
                            var value_docFileLen = Convert.ToInt32(docFileLen.ToString());
                            tempBuffer = new byte[value_docFileLen];
                            int docByte = 0;

                            // FileMode.Create truncates an existing file of the same name.
                            var Ofs = File.Open(_SavePath_.ToString(), FileMode.Create, FileAccess.Write);
                            // Loops until the announced count is reached or Receive returns 0
                            // because the peer closed. Each chunk is at most the buffer size, and
                            // only the received bytes are written. For example, 5000 announced
                            // bytes arriving as 3000 then 2000 end after two passes with docByte =
                            // 5000.
                            while (docByte < value_docFileLen)
                            {
                                result = mySocket.Receive(tempBuffer);
                                if (result <= 0)
                                    break;
                                docByte += result;
                                Ofs.Write(tempBuffer, 0, result);
                            }
                            Ofs.Close();

                            // The socket is closed before the shared variables are set and the
                            // window is notified.
                            mySocket.Close();

                            AppSetZentatoId.Variables.studer_UpPicture = _SavePath_.ToString();
                            AppSetZentatoId.Variables.Is_studer_name = strarence[1].ToString();
                            // wParam is 1 here and in the VeltetecPicture branch, and 0 in the
                            // other two branches.
                            SendMessage(Handle_, WM_SendFileOK, 1, 0);
                        }
                        else
                        {
                            var ipTemp = new StringBuilder();
                            ipTemp.Length = 0;
                            // Non-image files go into a per-sender subfolder named by field 1. The
                            // path is checked before the folder is created, and again once the
                            // file name is appended.
                            ipTemp.Append(AppSetZentatoId.Variables._filePath + "\\" + strarence[1].ToString());
                            EnsureInsideFolder(AppSetZentatoId.Variables._filePath, ipTemp.ToString());
                            if (!Directory.Exists(ipTemp.ToString()))
                                Directory.CreateDirectory(ipTemp.ToString());
                            ipTemp.Append("\\" + strarence[0].ToString());
                            EnsureInsideFolder(AppSetZentatoId.Variables._filePath, ipTemp.ToString());
                            // The existing file is deleted first because the OpenOrCreate below
                            // does not truncate. Without the delete, a shorter upload would
                            // overwrite only the beginning of the old file.
                            if (File.Exists(ipTemp.ToString()))
                                File.Delete(ipTemp.ToString());
                            tempBuffer = new byte[VERTRES];
                            mySocket.Receive(tempBuffer);
                            var docFileLen = new StringBuilder();
                            docFileLen.Length = 0;
                            docFileLen.Append(Encoding.UTF8.GetString(tempBuffer));
                            var value_docFileLen = Convert.ToInt32(docFileLen.ToString());
                            tempBuffer = new byte[value_docFileLen];
                            int docByte = 0;

                            var Ofs = File.Open(ipTemp.ToString(), FileMode.OpenOrCreate, FileAccess.Write);
                            while (docByte < value_docFileLen)
                            {
                                result = mySocket.Receive(tempBuffer);
                                if (result <= 0)
                                    break;
                                docByte += result;
                                Ofs.Write(tempBuffer, 0, result);
                            }
                            Ofs.Close();

                            mySocket.Close();

                            AppSetZentatoId.Variables.studer_UpPicture = ipTemp.ToString();
                            AppSetZentatoId.Variables.Is_studer_name = strarence[1].ToString();
                            SendMessage(Handle_, WM_SendFileOK, 0, 0);

                        }
                    }
                    else if (strarence[3].ToString().ToLower() == "Picture".ToLower())
                    {
                        AppSetZentatoId.Variables.Is_studer_name = strarence[1].ToString();
                        var StuName = new StringBuilder();
                        StuName.Length = 0;
                        // Picture uploads go to a folder named after field 1, and field 0 is
                        // ignored. The file name is rebuilt from that name and the local time, so
                        // field 1 "s1" gives s1\s1_<yyyyMMddHHmmss>.jpg.
                        StuName.Append(AppSetZentatoId.Variables._filePath + "\\" + AppSetZentatoId.Variables.Is_studer_name.ToString());
                        EnsureInsideFolder(AppSetZentatoId.Variables._filePath, StuName.ToString());
                        if (!Directory.Exists(StuName.ToString()))
                            Directory.CreateDirectory(StuName.ToString());
                        var fileSavePath1 = new StringBuilder();
                        fileSavePath1.Length = 0;
                        fileSavePath1.Append(StuName.ToString() + "\\" + AppSetZentatoId.Variables.Is_studer_name.ToString() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg");
                        EnsureInsideFolder(AppSetZentatoId.Variables._filePath, fileSavePath1.ToString());

                        tempBuffer = new byte[VERTRES];
                        mySocket.Receive(tempBuffer);
                        var temp_len1 = new StringBuilder();
                        temp_len1.Length = 0;
                        temp_len1.Append(Encoding.UTF8.GetString(tempBuffer));
                        int value_value_len1 = Convert.ToInt32(temp_len1.ToString());
                        tempBuffer = new byte[value_value_len1];
                        int k1 = 0;
                        // FileMode.Create overwrites, so a second Picture upload from the same
                        // sender within the same second replaces the first.
                        var fileStream11_ = File.Open(fileSavePath1.ToString(), FileMode.Create, FileAccess.Write);
                        while (k1 < value_value_len1)
                        {
                            result = mySocket.Receive(tempBuffer);
                            if (result <= 0)
                                break;
                            k1 += result;
                            fileStream11_.Write(tempBuffer, 0, result);
                        }
                        fileStream11_.Close();

                        mySocket.Close();

                        AppSetZentatoId.Variables.studer_UpPicture = fileSavePath1.ToString();
                        AppSetZentatoId.Variables.Is_studer_name = strarence[1].ToString();
                        SendMessage(Handle_, WM_SendFileOK, 0, 0);
                    }
                    else if (strarence[3].ToString().ToLower() == "VeltetecPicture".ToLower())
                    {

                        AppSetZentatoId.Variables.Is_studer_name = strarence[1].ToString();
                        // Field 1 must contain at least one '/', because part [1] after the split
                        // names the folder. "x/cls" gives folder cls, while a value with no '/'
                        // throws IndexOutOfRangeException into the catch.
                        var strarence_user = AppSetZentatoId.Variables.Is_studer_name.ToString().Split('/');
                        var StuName2 = new StringBuilder();
                        StuName2.Length = 0;
                        StuName2.Append(AppSetZentatoId.Variables._filePath + "\\" + strarence_user[1].ToString());
                        EnsureInsideFolder(AppSetZentatoId.Variables._filePath, StuName2.ToString());
                        if (!Directory.Exists(StuName2.ToString()))
                            Directory.CreateDirectory(StuName2.ToString());
                        var fileSavePath2 = new StringBuilder();
                        fileSavePath2.Length = 0;
                        // Here field 0 is kept as the file name inside that folder.
                        fileSavePath2.Append(StuName2.ToString() + "\\" + strarence[0].ToString());
                        EnsureInsideFolder(AppSetZentatoId.Variables._filePath, fileSavePath2.ToString());

                        tempBuffer = new byte[VERTRES];
                        mySocket.Receive(tempBuffer);
                        var temp_len2 = new StringBuilder();
                        temp_len2.Length = 0;
                        temp_len2.Append(Encoding.UTF8.GetString(tempBuffer));
                        int value_value_len2 = Convert.ToInt32(temp_len2.ToString());
                        tempBuffer = new byte[value_value_len2];
                        int k2 = 0;
                        var fileStream21_ = File.Open(fileSavePath2.ToString(), FileMode.Create, FileAccess.Write);
                        while (k2 < value_value_len2)
                        {
                            result = mySocket.Receive(tempBuffer);
                            if (result <= 0)
                                break;
                            k2 += result;
                            fileStream21_.Write(tempBuffer, 0, result);
                        }
                        fileStream21_.Close();

                        mySocket.Close();

                        AppSetZentatoId.Variables.studer_UpPicture = fileSavePath2.ToString();
                        AppSetZentatoId.Variables.Is_studer_name = strarence[1].ToString();
                        SendMessage(Handle_, WM_SendFileOK, 1, 0);
                    }


                }
                catch (Exception ex)
                {


                }
            }

            /// <summary>
            /// Resolves both paths with Path.GetFullPath and throws IOException unless the target
            /// starts with the base folder plus one backslash, compared ignoring case. The added
            /// backslash stops a sibling such as C:\data2\f.jpg from passing for base C:\data. ".."
            /// segments are resolved first, so C:\data\..\x.jpg becomes C:\x.jpg and fails. A null
            /// or empty base falls back to "\", the root of the current drive.
            /// </summary>
            private static void EnsureInsideFolder(string baseFolder, string path)
            {
                // TrimEnd strips any trailing separators, so base "C:\data\" and base "C:\data"
                // produce the same root.
                var root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "\\" : baseFolder).TrimEnd('\\', '/') + "\\";
                var full = System.IO.Path.GetFullPath(path);
                if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    throw new IOException();
            }
            public List<MsgeeForm> mNotifyIcon_99 = new List<MsgeeForm>();
        }

        /// <summary>
        /// Set to_send, name and filename before calling main, because main reads all three. A null
        /// in any of them ends in the empty catch with nothing sent.
        /// </summary>
        private class sendfile_to_app
        {
            private int result;

            public void main()
            {
                try
                {
                    //这个ip是电脑的Ip分配
                    IPAddress ip = System.Net.IPAddress.Parse(to_send.serverIP.ToString());

                    // serverIP must be literal IPv4 address text, since Parse is used and the
                    // socket is created for InterNetwork. A host name throws FormatException.
                    Socket socket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

                    // The port is fixed at 5159, and Connect blocks until the connection succeeds
                    // or fails.
                    IPEndPoint endpoint = new IPEndPoint(ip, 5159);
                    socket.Connect(endpoint);

                    var customData = System.Text.Encoding.UTF8.GetBytes(name);

                    // The length is the UTF-8 byte count padded to ten digits. A name of three
                    // Chinese characters is 9 bytes and is sent as "0000000009".
                    socket.Send(System.Text.Encoding.UTF8.GetBytes(string.Format("{0:D10}", customData.Length)));
                    socket.Send(customData);

                    System.IO.FileStream oFs;

                    // The file is opened only to read its length and is closed again before
                    // sending. SendFile then reopens it by name. The length is cast to int before
                    // formatting with D10.
                    oFs = File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    int Len = (int)oFs.Length;
                    oFs.Close();
                    socket.Send(System.Text.Encoding.UTF8.GetBytes(string.Format("{0:D10}", Len)));

                    // SendFile sends the entire file contents in one call after the ten-digit
                    // length.
                    socket.SendFile(filename);


                    // Shutdown signals the end of sending to the peer before Close releases the
                    // socket.
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                catch (Exception ex)
                {


                }
            }

            public MainForm.Phone to_send;
            public string name;
            public string filename;
        }

        /// <summary>
        /// Holds identity text for a camera and, for each adjustable setting, a current value with
        /// its _Max and _Min bounds. autoWB and autoEXP flag the automatic white balance and
        /// exposure modes. Nothing in this class clamps a value to its bounds.
        /// </summary>
        public class CameraParam
        {
            public string DevicePath;
            public string SN;
            public string DeviceName;
            public string WorkMode;
            public string SliceMode;
            public string sIP;

            public bool autoWB;
            public int TeWB;
            public int TeWB_Max;
            public int TeWB_Min;

            public int TeWBR;
            public int TeWBR_Max;
            public int TeWBR_Min;

            public int TeWBB;
            public int TeWBB_Max;
            public int TeWBB_Min;

            public bool autoEXP;
            public int TeExposure;
            public int TeExposure_Max;
            public int TeExposure_Min;

            public int TeBrightness;
            public int TeBrightness_Max;
            public int TeBrightness_Min;

            public int TeContrast;
            public int TeContrast_Max;
            public int TeContrast_Min;

            public int TeHue;
            public int TeHue_Max;
            public int TeHue_Min;

            public int TeSaturation;
            public int TeSaturation_Max;
            public int TeSaturation_Min;

            public int TeSharpness;
            public int TeSharpness_Max;
            public int TeSharpness_Min;

            public int TeGamma;
            public int TeGamma_Max;
            public int TeGamma_Min;

            public int TeBacklightComp;
            public int TeBacklightComp_Max;
            public int TeBacklightComp_Min;

            public int TeUVCGain;
            public int TeUVCGain_Max;
            public int TeUVCGain_Min;

            public int TePowerLine;
            public int TePowerLine_Max;
            public int TePowerLine_Min;

            public int TeRoll;
            public int TeRoll_Max;
            public int TeRoll_Min;

            public int TeFcous;
            public int TeFcous_Max;
            public int TeFcous_Min;

            public int TeZoom;
            public int TeZoom_Max;
            public int TeZoom_Min;

            public DVS_MACHINE_TYPE ExpType;
        }


        /// <summary>
        /// Pairs a PictureBox with a Used flag. Used starts false because it is an auto-property of
        /// type bool.
        /// </summary>
        public class VideoWindow
        {
            public PictureBox Window
            {
                get;
                set;
            }

            public bool Used
            {
                get;
                set;
            }

            public VideoWindow(PictureBox pb)
            {
                this.Window = pb;
            }
        }

        #region AddDevice

        /// <summary>
        /// Struct for Win32 SP_DEVINFO_DATA. 
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public struct SP_DEVINFO_DATA
        {
            /// <summary>
            /// SetupAPI expects cbSize to hold the marshalled size of this struct, normally
            /// Marshal.SizeOf(typeof(SP_DEVINFO_DATA)), before the struct is passed in. Pack = 4
            /// fixes the field alignment that this size depends on.
            /// </summary>
            public int cbSize;
            public Guid ClassGuid;
            public IntPtr DevInst;
            public IntPtr Reserved;
        }
        /// <summary>
        /// Struct for Win32 SP_DRVINFO_DATA. 
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public struct SP_DRVINFO_DATA
        {
            public int cbSize;
            public int DriverType;
            public IntPtr Reserved;
            /// <summary>
            /// ByValTStr with SizeConst 256 stores each string inline as a fixed 256-character
            /// buffer. With CharSet.Auto these are UTF-16 characters on Windows NT-based systems,
            /// and longer text is truncated.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string Description;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string MfgName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ProviderName;
            public System.Runtime.InteropServices.FILETIME DriverDate;
            public ulong DriverVersion;
        }

        #endregion

        /// <summary>
        /// HTTP and UPDataFile take the next values, 2 and 3.
        /// </summary>
        public enum PortType
        {
            RTSP = 0,
            MJPG = 1,
            HTTP,
            UPDataFile,
        }

        public enum NET_PROTOCOL_TYPE
        {
            NET_PROTOCOL_TCP = 0,//TCP协议
            NET_PROTOCOL_UDP = 1,//UDP协议
            NET_PROTOCOL_MULTI = 2,//多播

        }

        public enum LogMsgType
        {
            Incoming,
            Outgoing,
            Normal,
            Warning,
            Error
        }

        public enum IPCamZoomMode
        {
            /// <summary>
            /// All seven values are explicit, so each mode keeps its number regardless of member
            /// order.
            /// </summary>
            FitSize = 0,
            FitSizeScale = 1,
            Actual = 2,
            FitWidth = 3,
            FitWidthScale = 4,
            FitHeight = 5,
            FitHeightScale = 6,
        }
        public enum TeacherStatus
        {
            None,
            Teaching,
            Moniting,
            Cammera
        }
        private struct VideoInfo
        {
            /// <summary>
            /// 通道号
            /// </summary>
            public IntPtr handleChannel;
            /// <summary>
            /// 通道信息
            /// </summary>
            public HH_CHANNEL_INFO_SIMPLE chInfo;
            /// <summary>
            /// 音视频信息
            /// </summary>
            public HHAV_INFO avInfo;
            /// <summary>
            /// 视频窗口号
            /// </summary>
            public int wndIndex;

            /// <summary>
            /// A new VideoInfo starts with ZoomValue 0 and ZoomMode FitSize, because FitSize is 0.
            /// </summary>
            public int ZoomValue;
            public IPCamZoomMode ZoomMode;
        }

        /// <summary>
        /// 文件比较器
        /// </summary>
        public class FileComparer : IComparer
        {

            /// <summary>
            /// Orders FileInfo objects by CreationTime, earliest first, and returns 0 for equal
            /// times. It is meant for non-generic sorts that take an IComparer. Both arguments must
            /// be FileInfo; anything else becomes null through as and throws
            /// NullReferenceException.
            /// </summary>
            int IComparer.Compare(object o1, object o2)
            {
                FileInfo p1 = o1 as FileInfo;
                FileInfo p2 = o2 as FileInfo;
                return p1.CreationTime.CompareTo(p2.CreationTime);
            }
        }

        public struct POINT
        {
            public int X;
            public int Y;
        }


        /// <summary>
        /// Per-stream state for a network camera. A new instance starts not playing and not
        /// displayed, with empty URLs and names. Both device types start as HH5001C, WifiMode_ver_2
        /// starts at -1 and DirectConnect starts true.
        /// </summary>
        public class hw
        {
            public IntPtr m_pH264DecCtxl;
            public int DisplayScreenNo;
            public int KodrawNo;
            public string IP;
            public int Maliu;
            public int nwidth, nheight;
            public bool IsPlaying = false;
            public bool mDisplay = false;
            public string Pull_url = "";
            public string Push_url = "";
            public string Play_url = "";
            public string userDisplayName = "";
            public DVS_MACHINE_TYPE nDeviceType = DVS_MACHINE_TYPE.HH5001C;
            public DVS_MACHINE_TYPE ExpType = DVS_MACHINE_TYPE.HH5001C;
            public string FWver = "";
            public string FWSN = "";
            public int WifiMode_ver_2 = -1;
            public bool is_2000Camera_MJPG_Record = false;
            public bool DirectConnect = true;
            public string Wan_CameraIP = "";
        }

        /// <summary>
        /// Cdecl matches a native caller using the C calling convention. While native code can
        /// still call a delegate passed to it, managed code must keep that delegate referenced, or
        /// the garbage collector may collect it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallbackDelegateVideoSizeCB(int width, int height, IntPtr context, int isDecodOK);
        /// <summary>
        /// Without an UnmanagedFunctionPointer attribute, this delegate and those below use the
        /// platform default convention when marshalled, which is StdCall on 32-bit Windows.
        /// </summary>
        public delegate void EnumDevicesCallBack(DVS_MACHINE_TYPE nDeviceType, string pDeviceName, string pIP, IntPtr macAddr, int wPortWeb, int wPortListen, string pSubMask, string pGateway, string pMultiAddr, string pDnsAddr, int wMultiPort, int nChannelNum, int nFindCount, int dwDeviceID);

        /// <summary>
        /// Field order and LPWStr strings follow the Win32 USER_INFO_1 layout, so the struct can be
        /// marshalled to NetAPI calls that take level 1 user data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct USER_INFO_1
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string sName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string sPass;
            public int PasswordAge;
            public int sPriv;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string sHomeDir;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string sComment;
            public int sFlags;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string sScriptPath;
        }
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Rect repeats RECT field for field; both marshal as four consecutive ints.
        /// </summary>
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// UnKnow is fixed at -1, so included is 0 and the eight edges and corners run from 1 to 8.
        /// </summary>
        public enum MouseTyptE
        {
            UnKnow = -1,    //非法位置
            included,       //中间
            Left,           //左侧
            Top,            //顶部
            Right,          //右侧
            Bottom,         //底部
            LeftTop,        //左上角
            RightTop,       //右上角
            RightBottom,    //右下角
            LeftBottom      //左下角
        }

        public enum AdjCameraSetting
        {
            BLC,            //补光
            AntiFog,        //1
            ColorToBlack,   //2
        }


        public enum AdjWb_Mode
        {
            WB_R,           //0
            WB_G,           //1
            WB_B,           //2
        }     

        public enum Adjvideoparameter
        {
            Brightness,     //0
            Contrast,       //1
            Saturation,     //2
            Gamma,          //3
            Chroma,         //4
            Acutance,       //5
            Iris,           //6
            Pan,            //7
            Tilt,           //8
            SubjectBrightness,//9
            Gain,           //10 
            SerialNo,       //11
        }

        /// <summary>
        /// These are the Win32 mouse input flags, combined with |. For example, LeftDown | LeftUp =
        /// 0x0006 gives a click, and Absolute marks the coordinates as absolute rather than
        /// relative.
        /// </summary>
        public enum MouseEventFlags
        {
            Move = 0x0001,
            LeftDown = 0x0002,
            LeftUp = 0x0004,
            RightDown = 0x0008,
            RightUp = 0x0010,
            MiddleDown = 0x0020,
            MiddleUp = 0x0040,
            Wheel = 0x0800,
            Absolute = 0x8000,
        }
        /// <summary>
        /// 数据显示格式
        /// </summary>
        public enum DataMode
        {
            /// <summary>
            /// 文本格式
            /// </summary>
            Text,
            /// <summary>
            /// 十六进制格式
            /// </summary>
            Hex
        }

        public enum Softwares
        {
            EXCEL,
            WINWORD,
            MSACCESS,
            POWERPNT,
            OUTLOOK,
            INFOPATH,
            MSPUB,
            VISIO,
            IEXPLORE,
            ITUNES
        }

        /// <summary>
        /// These are BitBlt raster codes. CAPTUREBLT is combined with another code, for example
        /// SRCCOPY | CAPTUREBLT = 0x40CC0020.
        /// </summary>
        public enum TernaryRasterOperations : uint
        {
            /// <summary>dest = source</summary>
            SRCCOPY = 0x00CC0020,
            /// <summary>dest = source OR dest</summary>
            SRCPAINT = 0x00EE0086,
            /// <summary>dest = source AND dest</summary>
            SRCAND = 0x008800C6,
            /// <summary>dest = source XOR dest</summary>
            SRCINVERT = 0x00660046,
            /// <summary>dest = source AND (NOT dest)</summary>
            SRCERASE = 0x00440328,
            /// <summary>dest = (NOT source)</summary>
            NOTSRCCOPY = 0x00330008,
            /// <summary>dest = (NOT src) AND (NOT dest)</summary>
            NOTSRCERASE = 0x001100A6,
            /// <summary>dest = (source AND pattern)</summary>
            MERGECOPY = 0x00C000CA,
            /// <summary>dest = (NOT source) OR dest</summary>
            MERGEPAINT = 0x00BB0226,
            /// <summary>dest = pattern</summary>
            PATCOPY = 0x00F00021,
            /// <summary>dest = DPSnoo</summary>
            PATPAINT = 0x00FB0A09,
            /// <summary>dest = pattern XOR dest</summary>
            PATINVERT = 0x005A0049,
            /// <summary>dest = (NOT dest)</summary>
            DSTINVERT = 0x00550009,
            /// <summary>dest = BLACK</summary>
            BLACKNESS = 0x00000042,
            /// <summary>dest = WHITE</summary>
            WHITENESS = 0x00FF0062,
            /// <summary>
            /// Capture window as seen on screen.  This includes layered windows 
            /// such as WPF windows with AllowsTransparency="true"
            /// </summary>
            CAPTUREBLT = 0x40000000
        }
        /// <summary>
        /// Sequential layout lets a native frame be read field by field. width_ and height_ give
        /// the frame size, plane_ points at the pixel data and stride_ is the row step in bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NT_VideoFrame
        {
            public int width_;
            public int height_;
            public IntPtr plane_;
            public int stride_;
        }

        #region "Variables"

        private delegate void AddNodeHandler(TreeNode node);
        public delegate void CreateNodeDelegate();
        private delegate void SetTreeDevices_Refresh_();
        private delegate void FlushClient();
        private delegate void NewDel();


        //针对变分辨率专门定义
        private delegate void ResolutionNotifyCallback(int width, int height, IntPtr handle);


        private delegate void SetVideoPreviewImageCallBack(NT_VideoFrame frame);
        /// <summary>
        /// LPStr marshals file_name as an ANSI string coming from native code.
        /// </summary>
        private delegate void SetCaptureImageCallBack(uint result, [MarshalAs(UnmanagedType.LPStr)] string file_name);
        private delegate void SetRecordCallBack(uint status, [MarshalAs(UnmanagedType.LPStr)] string file_name);
        /// <summary>
        /// C# long and ulong are 64-bit, so param1 to param4 are marshalled as 64-bit values.
        /// </summary>
        private delegate void PbSetEventCallBack(uint event_id, long param1, long param2, ulong param3, ulong param4, [MarshalAs(UnmanagedType.LPStr)] string param5,
            [MarshalAs(UnmanagedType.LPStr)] string param6, IntPtr param7);


        public delegate void TrackbarCallbackNative(int pos, IntPtr userData);

        public delegate void SetControlValue(object value);

        /// <summary>
        /// The values form two groups: 0x9809xx for the picture controls, and 0x9A09xx for Pan,
        /// Tilt, Iris and Exposure_Auto.
        /// </summary>
        public enum VideoParamid
        {
            Brightness                      = 0X980900,
            Contrast                        = 0X980901,
            Saturation                      = 0X980902,
            Hue                             = 0X980903,
            Gamma                           = 0X980910,
            Gain                            = 0X980913,
            Sharpness                       = 0X98091B,
            BacklightCompensation           = 0X98091C,
            Pan                             = 0X9A0908,
            Tilt                            = 0X9A0909,
            Iris                            = 0X9A0911,
            WhiteBalanceTemperature_Auto    = 0X98090C,
            Exposure_Auto                   = 0X9A0901,

        }

        /// <summary>
        /// UnKnow is 0, so a fresh WiFiCameraVideoParamTemp reports UnKnow until a type is
        /// assigned.
        /// </summary>
        public enum WiiFiCameraJMPG_TYPE
        {
            UnKnow = 0,
            MP2000 = 1,
            MP800 = 2,
            MP500 = 3,
            MP1200 = 4

        }

        /// <summary>
        /// Holds each Wi-Fi camera setting as a value with Max and Min fields, plus TeExp, TeR and
        /// TeB with their bounds. Every int starts at 0.
        /// </summary>
        public class WiFiCameraVideoParamTemp
        {

            public int Brightness;
            public int BrightnessMax;
            public int BrightnessMin;

            public int Contrast;
            public int ContrastMax;
            public int ContrastMin;


            public int Saturation;
            public int SaturationMax;
            public int SaturationMin;


            public int Hue;
            public int HueMax;
            public int HueMin;

            public int WhiteBalanceTemperature;
            public int WhiteBalanceTemperatureMax;
            public int WhiteBalanceTemperatureMin;

            public int Gamma;
            public int GammaMax;
            public int GammaMin;


            public int Gain;
            public int GainMax;
            public int GainMin;

            public int PowerLineFrequency;
            public int PowerLineFrequencyMax;
            public int PowerLineFrequencyMin;

            public int Sharpness;
            public int SharpnessMax;
            public int SharpnessMin;

            public int BacklightCompensation;
            public int BacklightCompensationMax;
            public int BacklightCompensationMin;

            public int Exposure;
            public int ExposureMax;
            public int ExposureMin;

            public int Pan;
            public int PanMax;
            public int PanMin;

            public int Tilt;
            public int TiltMax;
            public int TiltMin;

            public int Iris;
            public int IrisMax;
            public int IrisMin;

            public int Roll;
            public int RollMax;
            public int RollMin;

            public int TeExp;
            public int TeExpMax;
            public int TeExpMin;

            public int TeR;
            public int TeRMax;
            public int TeRMin;

            public int TeB;
            public int TeBMax;
            public int TeBMin;


            public WiiFiCameraJMPG_TYPE WiiFiCameraJMPG_type;
        }

        /// <summary>
        /// The send file data.
        /// </summary>
        public class SendFileData
        {
            /// <summary>
            /// Gets or sets the action.
            /// </summary>
            public string action { get; set; }

            /// <summary>
            /// Gets or sets the camera ip.
            /// </summary>
            public string cameraIP { get; set; }

            /// <summary>
            /// Gets or sets the device list.
            /// </summary>
            public DeviceList deviceList { get; set; }

            /// <summary>
            /// Gets or sets the base url.
            /// </summary>
            public string baseUrl { get; set; }

            /// <summary>
            /// Gets or sets the download list.
            /// </summary>
            public string[] downloadList { get; set; }
        }

        /// <summary>
        /// The device list.
        /// </summary>
        public class DeviceList
        {
            /// <summary>
            /// Gets or sets the ip.
            /// </summary>
            public string ip { get; set; }

            /// <summary>
            /// Gets or sets the device name.
            /// </summary>
            public string deviceName { get; set; }
        }
        #endregion "Variables"

    }
}
