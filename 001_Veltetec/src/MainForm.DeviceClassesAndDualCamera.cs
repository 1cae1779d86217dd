/*
 * Switches the main form into a two-window view, with an FL camera shown in window 0 and a BF
 * camera in window 1. One path opens local UVC devices and the other logs in to network streams.
 * The file also holds the form's static settings and the plain data classes for network cameras,
 * phones, device-tree nodes and Wi-Fi camera lists. Both open paths hide the players, turn off the
 * cross, correction, focus and lighting buttons, open each camera into its window, show the
 * players and push the current video parameters to the UI. They work on shared form state:
 * selectedCam and TwoselectedCam for UVC, mTeacherIPCam, mIPCamApc and mServerHandle for streams,
 * plus the wnds player list. A Wi-Fi option dialog setup, its screen-slot picker and a
 * digit-stepping helper complete the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using Microsoft.Win32;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using OpenCvSharp;
using AForge.Controls;

using System.Drawing;
using Veltetec.oComponent;
using Newtonsoft.Json;
using System.Net.Sockets;
using Veltetec.oTool;
using System.Linq;
using log4net;
using AxKoDrawLib;
using System.Net.Http;
using System.Media;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        public static int setFontSize = 10;//设置字体大小
        public static ToolTip tooltip1 = new ToolTip();
        public static ToolTip tooltip2 = new ToolTip();
        public static ToolTip tooltip3 = new ToolTip();
        #region 常量
        private static bool hasShownSerialIsInvalid = false;
        private static object timerLock = new object();
        // 静态分辨率列表
        private static readonly (int Width, int Height)[] ResolutionList =
        {
            (810, 608),
            (1024, 768),
            (1080, 608),
            (1152, 648),
            (1280, 720),
            (1600, 1200),
            (1920, 1080),
            (1920, 1200),
            (2400, 1350),
            (2400, 1800),
            (2592, 1944),
            (2880, 2160),
            (3840, 2160),
            (4000, 3000),
            (5184, 3888)
        };

        // 拍照标记 (用于图像处理) - 定义为静态变量
        public static bool setCkExposure = false;
        //白平衡标记
        public static bool setckWb = false;

        #region OpenCV
        // YUV to RGB 转换矩阵
        private static double[,] YUV2RGB_CONVERT_MATRIX =
       new double[,] {
            { 1, 0, 1.4022 },
            { 1, -0.3456, -0.7145 },
            { 1, 1.7710, 0 }};

        public static string stitchTime = "";

        public static bool twoScreenOpenFullWin = false;
        public static bool fourScreenOpenFullWin = false;

        #endregion

        //采用枚举方法锁住、重新启用控件
        private static Dictionary<Control, bool> m_lstFreezeControl = new Dictionary<Control, bool>();

        #endregion

        #region 变量

        // 1200M PLUS摄像机白平衡亮暗场高光控制ID变量
        public static string WHITE_BALANCE_RED_ID = "1011";   // 亮中灰白
        public static string WHITE_BALANCE_BLUE_ID = "1013";  // 暗场灰白
        public static string WHITE_BALANCE_GREEN_ID = "1012"; // 高光点


        public static string BRIGHTNESS_ID = "1001";  //亮度
        /// <summary>
        /// Plain holder that pairs a preview resolution string and a selected preview resolution
        /// with a decoder type number. Nothing here checks that the two strings agree.
        /// </summary>
        public class H264DecoderType
        {
            public string PreviewRes;
            public int DecoderType;
            public string Seclected_PreviewRes;
        }

        public static string CONTRAST_ID = "1002";    //对比度

        public static string SATURATION_ID = "1004";  //饱和度

        public static string ACUTANCE_ID = "1005";   //锐度

        public static string CHROMA_ID = "1003";     //色度
        public static string GAMMA_ID = "1009";      //gamma

        public static string STRONGLIGHT_ID = "1017"; //强光抑制

        /// <summary>
        /// Sequential layout keeps the fields in their declared order when the object is marshalled
        /// to native code. Because it is a class, a native call receives it by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SP_CLASSIMAGELIST_DATA {
            public int cbSize;
            public string ImageList; // Img Handl
            public ulong Reserved;
        }

        /// <summary>
        /// Per-camera record for network devices: login data (address, port, user, password),
        /// handles returned by the video layer, and display placement (ScreenNo, GroupNo,
        /// IPCamWndMode). Defaults: mVisbleDisplay and DirectConnect start true, presaveData and
        /// WifiMode_ver_2 start at -1, Wan_CameraIP starts as "0", and PhoneName, FWVer, FWSN and
        /// SSID start empty. Every other field starts null, false, zero or IntPtr.Zero.
        /// </summary>
        public class IPCam
        {
            public DVS_MACHINE_TYPE myDevType; //设备类型，NVR/ATM/DVR...
            public DVS_MACHINE_TYPE DeviceType; //设备类型，NVR/ATM/DVR...
            public bool bDecodeDevice;   //机器是否为解码器
            public bool bChannel;     //是否为通道，添加NVR时编辑框中输入为0，此属性为true
            public TreeNode hSelf;     //此节点
            public string szIp;    //机器IP，非NVR此为机器IP，NVR的通道为NVR的IP
            public int port;
            public string szDeviceName;  // 设备名称，非NVR通道此为设备名称，NVR的通道为“设备名－通道号”
            public int dwChannelNum;  //从实时状态下获取，关闭时为0
            public int dwDeviceID; //仅NVR的通道有用，本系统中编号
            public int dwChannelNo; //通道的序号，仅NVR的通道有用
            public NET_PROTOCOL_TYPE protocolType;  //协议类型，显示的通道固定为HTTP形式
            //与以下三个属性有关联
            public int dwPlayWndNo; //画面编号，若不播放，则为-1
            public bool bDDNS;    //是否使用域名登录
            public string szUserName;   //用户名
            public string szUserPsw;    //密码
            public IntPtr hRecord;    //录像操作句柄，仅NVR的通道有用
            public bool bFirst;    //仅NVR的通道有用，标识是否是该IP的NVR的第一个通道（在获取通道信息时有用）
            public bool bListen;    //是否侦听，仅NVR的通道有用
            public IntPtr hCaptrue;
            public string szRecordFile; //录像文件名
            public IntPtr hRecordFile; //录像句柄，仅NVR的通道有用
            public IntPtr hOpen; //实时视频播放HANDLE
            public IntPtr pParentProperty;

            public string DisplayUserName;//客户端显示给用户看的摄像机名称
            public int ScreenNo;         //显示用户名的画面的序号
            public bool mVisbleDisplay = true;//是否只走xml上的登陆 显示   
            public string PhoneName = "";  //手机名
            public string FWVer = "";//固件版本
            public string FWSN = "";
            public string SSID = "";
            public int WifiMode_ver_2 = -1;
            public IntPtr hOpenChannel;                 //视频播放通道号
            public ZoomMode IPCamWndMode;    //当前IP Camera窗口显示的模式（拉伸，原始，放大，缩小)
            public int nSubChannel;//为了计算多个设备连接 MainSub方便判断解码未解码结束
            public int mServerHandle;
            public int presaveData = -1;
            public int GroupNo;
            public bool DirectConnect = true;
            public string Wan_CameraIP = "0";
            public string Camera_Pull_rul;
            public string Camera_Push_rul;
            public DVS_MACHINE_TYPE ExpType;
        }

        /// <summary>
        /// Pairs a name with a count; the count starts at 0.
        /// </summary>
        public class Seduit_Ask_inf
        {
            public string Seduit_name;
            public int Seduit_Ask_Count;
        }
        private static Thread ThreadClient_To_Online = null;
        public static List<string> SaveDownLoadListform = new List<string>();
        /// <summary>
        /// Four distinct integer codes, two for the kind of item and two for the kind of operation.
        /// </summary>
        private static int File_Type = 0;
        private static int Directory_Type = 1;
        private static int Op_Copy = 2;
        private static int Op_Cut = 3;
        private static int Lightness = 0;
        /// <summary>
        /// Absolute path, so the command interpreter is taken from that folder and not found
        /// through a PATH search.
        /// </summary>
        private static string CmdPath = "C:\\Windows\\System32\\cmd.exe";

        /// <summary>
        /// Record for a phone or tablet client: camera and stream addresses, the router it should
        /// join, student and class details, and stream state. Defaults: DisplayUserName,
        /// StudentName, TeacherPushUrl and both file-name fields start empty, AppType starts as
        /// "pc", mVisbleDisplay is true, IsPhshhing is false, and the int state fields are 0.
        /// iPadID starts as the same fixed string in every new object.
        /// </summary>
        public class Phone
        {
            public string Phone_CameraIP;
            public string Phone_IP;
            public string Phone_ID;
            public string Phone_Camera_Url;
            public string DisplayUserName = "";//客户端显示给用户看的摄像机名称
            public int ScreenNo;

            public ZoomMode IPCamWndMode;    //当前IP Camera窗口显示的模式（拉伸，原始，放大，缩小)
            public int GroupNo;     //给班级监控平台进去显示的组ID
            public string StudentUrl;
            public string StudentAudioUrl;
            public bool IsONLine;  //强制用配置文件上的显示手机图标状态,目前在远程画面下线处理使用

            public string RouterSSID;
            public string RouterPassWord;
            public string serverIP;


            public string Phone_RouterSSID;//手机连接我们老师的SSID
            public string Phone_RouterPassWord;
            public string sGateWay;
            public string StudentName = "";
            public string txtUserID;
            public string txtClass;
            public string txtDepartment;
            public string txtSchool;
            public string txtCountry;
            public bool mVisbleDisplay = true;
            public int ipad_cmd = 0;
            public string iPadID = "E628732889F04FD6AADD756F8DC5A9A7";
            public int verified = 0;
            public int streaming = 0;
            public string AppType = "pc";
            public bool IsPhshhing = false;
            public string TeacherPushUrl = "";
            public string DonwingFileName = "";
            public string rand_fileName = "";
        }

        private static bool VideoMoving = false;
        private static bool IsVideoPlayClick = false;

        public class UserClassInfo
        {
            public string txtUserName;
            public string txtUserID;
            public string txtClass;
            public string txtDepartment;
            public string txtSchool;
            public string txtCountry;
        }
        /// <summary>
        /// Tag point with an index, an x/y position and a brightness value.
        /// </summary>
        public class etTagData
        {
            public int No_;
            public int x;
            public int y;
            public int Brightness;
        }

        private static Socket SocketClient = null;

        private static Thread ThreadClient = null;



        /// <summary>
        /// Opens the FL camera in window 0 and the BF camera in window 1 as UVC devices. It returns
        /// early, with both players still hidden, when no FL entry exists, when no second camera
        /// object is available, or when the serial check rejects the camera in OpenMode 77777. By
        /// the time of any of these returns, the camera objects from an earlier call have already
        /// been marked stopping and closed.
        /// </summary>
        private void OpenTwoCamera_20240108(int OpenMode)
        {
            videoParam.ckSaveVideoParam.Visible = false;
            wnds.VideoSourPlayerlist[0].Visible = wnds.VideoSourPlayerlist[1].Visible = false;
            // Cameras from an earlier call are marked stopping and closed before the searches
            // below may replace them with new objects.
            if (selectedCam != null)
            {
                selectedCam.VideoStatus = VideoStatus.Stoping;
                selectedCam.OpenStatus = OpenStatus.Close;
            }
            if (TwoselectedCam != null)
            {
                TwoselectedCam.VideoStatus = VideoStatus.Stoping;
                TwoselectedCam.OpenStatus = OpenStatus.Close;
            }
            //查找并使用FL摄像头
            bool flFound = false;
            // Names are compared in lower case with spaces removed, so "FL_Camera" and "fl
            // _camera" both match. Either the COM-read name or the device name may match. The loop
            // does not stop at the first hit, so when several entries match, the last one becomes
            // selectedCam.
            for (int i = 0; i < mListCamsInfo.Count; i++)
            {
                if (mListCamsInfo[i].ComReadDeviceName.ToLower().Replace(" ", "") == "fl_camera" ||
                    mListCamsInfo[i].DeviceName.ToLower().Replace(" ", "") == "fl_camera")
                {
                    selectedCam = new oUvc(mListCamsInfo[i].DevPtr, mListCamsInfo[i].ComReadDeviceName);
                    flFound = true;
                }
            }
            // flFound tells a fresh match apart from a selectedCam left over from an earlier call.
            // Without it, the old object that was just marked closed would be opened again.
            if (selectedCam == null || !flFound) return;
            selectedCam.str_displayName = selectedCam.DisplayName;
            // The FL camera is opened into player 0's client rectangle before the BF search runs.
            OpenCam(selectedCam, wnds.VideoSourPlayerlist[0].ClientRectangle, "");
            //查找并使用BF摄像头
            for (int i = 0; i < mListCamsInfo.Count; i++)
            {
                // Same matching rule for BF, again keeping the last match. There is no found flag
                // here, so when nothing matches, TwoselectedCam keeps its previous object, and the
                // check below returns only if it was never set.
                if (mListCamsInfo[i].ComReadDeviceName.ToLower().Replace(" ", "") == "bf_camera" ||
                           mListCamsInfo[i].DeviceName.ToLower().Replace(" ", "") == "bf_camera")
                {
                    TwoselectedCam = new oUvc(mListCamsInfo[i].DevPtr, mListCamsInfo[i].ComReadDeviceName);
                }
            }
            if (selectedCam == null || TwoselectedCam == null) return;
            //检查SN Start
            wnds.SelectedWindowIndex = 0;
            wnds.ScreenNumber = 2;
            btCorross.Enabled = btqiaozhinsheng.Enabled = btautoqiaozhinsheng.Enabled = btpinjin.Enabled = btpinjinAuto.Enabled = //Disabled Cross and Correct Function
                btAutoFocus.Enabled = btLighting.Enabled = false;

            // Resolution and zoom setup runs only when the new FL object reports Open while its
            // video state is Stoping. In any other state the method goes straight to starting
            // preview.
            if (selectedCam.OpenStatus == OpenStatus.Open && selectedCam.VideoStatus == VideoStatus.Stoping)
            {
                if (OpenMode == 77777) DelaySeconds(2);//WinForm崩溃释放后重新执行OpenTwoCamera并要求进行检查SN第case2情形
                // Removing the handler before adding it leaves exactly one subscription, however
                // many times this method runs.
                cbPreRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                cbPreRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);

                // In mode 77777 the serial is read after a short delay. If IsCheckSN_allow rejects
                // it, the method returns before any preview state is set and with the players
                // hidden.
                if (OpenMode == 77777)
                {
                    //-------------- Camera SN Checker Start -------------
                    Delay(10);
                    CameraSN = Get_SN();
                    bool IsCheckSN = IsCheckSN_allow(CameraSN);
                    if (!IsCheckSN) return;
                    //-------------- Camera SN Checker End -------------
                    DelaySeconds(2);
                }
                #region 取视频分辨率parmeter
                // With no preview resolution selected, videoInfo[0] keeps its previous contents.
                if (cbPreRes.SelectedItem != null)
                {
                    // ReadResToInt fills ddMainWidth and ddMainHeight from the camera's PreviewRes
                    // text, and these sizes feed the zoom calculation below.
                    ReadResToInt(selectedCam.PreviewRes.ToString(), ref ddMainWidth, ref ddMainHeight);

                    HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                    HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
                    avInfo.nVideoWidth = ddMainWidth;
                    avInfo.nVideoHeight = ddMainHeight;
                    this.IsOpenImage = true;	// 不记录自适应状态，由于此处必须保证能够取得窗口自适应大小值，因此自适应扩展

                    System.Drawing.Point eViewPoint = new System.Drawing.Point(0, 0);      // 视频画面的左上角坐标 （输出）
                    System.Drawing.Size eViewSize = new System.Drawing.Size(0, 0);         // 视频画面的大小 （输出）
                    // The zoom routine that fills videoInfo[0].ZoomValue, eViewPoint and eViewSize
                    // is chosen by wnds.ScreenNumber, which this method assigned 2 above.
                    if (wnds.ScreenNumber == 1) //一体机
                    {
                        videoInfo[0].ZoomValue = mn1ScreenSetWindowMode(videoInfo[0].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, 1, ref eViewPoint, ref eViewSize);//填充数据
                    }
                    else
                    {
                        videoInfo[0].ZoomValue = SetWindowMode(selectedCam, videoInfo[0].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, 1, ref eViewPoint, ref eViewSize);//填充数据
                    }


                    this.IsOpenImage = false;
                    if (wnds.ScreenNumber == 1) //一体机
                    {
                        #region 处理放大缩小值
                        DoctheLowerToolbar.Tezoom.Max = 200;
                        DoctheLowerToolbar.Tezoom.Min = 5;

                        // The slider handler is detached while Value is set from the computed
                        // zoom, so the programmatic change cannot reach DocTezoom_ValueChaned. The
                        // cast drops the fraction of the zoom value, and the slider range was just
                        // set to 5 through 200.
                        DoctheLowerToolbar.Tezoom.TrackValueChaned -= new System.EventHandler(this.DocTezoom_ValueChaned);
                        DoctheLowerToolbar.Tezoom.Value = (int)videoInfo[0].ZoomValue;
                        DoctheLowerToolbar.Tezoom.TrackValueChaned += new System.EventHandler(this.DocTezoom_ValueChaned);

                        videoInfo[0].avInfo = avInfo;
                        // With UI_mode 1, trackZoom copies the lower toolbar's range and value,
                        // again with its own handler detached during the copy.
                        if (UI_mode == 1) //一体机
                        {
                            trackZoom.TrackValueChaned -= new System.EventHandler(this.trackZoom_TrackValueChaned);
                            trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                            trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                            trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                            trackZoom.TrackValueChaned += new System.EventHandler(this.trackZoom_TrackValueChaned);
                        }

                        #endregion
                    }
                    // videoInfo[0] describes the FL window: the new frame size, an empty channel
                    // info, no channel handle and window index 0.
                    videoInfo[0].avInfo = avInfo;
                    videoInfo[0].chInfo = chInfo;
                    videoInfo[0].handleChannel = IntPtr.Zero;
                    videoInfo[0].wndIndex = 0;
                }
                #endregion
            }
            wnds.VideoSourPlayerlist[0].Visible = false;
            // Preview starts by setting state on the camera object and giving it player 0's window
            // handle as its parent. The player stays hidden until the format switch below is done.
            selectedCam.MultiThreadPreview = true;
            selectedCam.VideoStatus = VideoStatus.Previewing;
            selectedPanel = wnds.VideoSourPlayerlist[0];
            selectedCam.HwndParent = selectedPanel.Handle;
            wnds.VideoSourPlayerlist[0].BringToFront();
            // One-shot switch. After a one-second wait the preview format becomes H264 and the
            // flag is cleared, so later calls skip this block. The format is then saved to the
            // app's ini file under USBCamera, PreviewFormat.
            if (Is_OpenCam_MJPG_To_H264)
            {
                DelaySeconds(1);
                Is_OpenCam_MJPG_To_H264 = false;
                selectedCam.PreviewFormat = "H264";
                // StopSyncDevice is raised only while the combo box is set to the camera's current
                // resolution, a change that can fire CbPreviewRes_SelectedIndexChanged.
                selectedCam.StopSyncDevice = true;
                cbPreRes.SelectedItem = selectedCam.PreviewRes;
                selectedCam.StopSyncDevice = false;
                selectedPanel = wnds.VideoSourPlayerlist[0];
                selectedCam.HwndParent = selectedPanel.Handle;
                selectedCam.VideoStatus = VideoStatus.Previewing;
                oLang.WritePrivateProfileString("USBCamera", "PreviewFormat", selectedCam.PreviewFormat.ToString(),
    "" + AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            wnds.VideoSourPlayerlist[0].Visible = true;
            // The BF camera opens into player 1's client rectangle. The earlier check already
            // ensured TwoselectedCam is not null by this point.
            if (TwoselectedCam != null)
            {
                OpenNo2Camera(TwoselectedCam, wnds.VideoSourPlayerlist[1].ClientRectangle, "");
            }
            // Measuring, page 13 and the camera list stay disabled while this layout is shown.
            btMeause_t.Enabled = plPage13.Enabled = btCameraList.Enabled = false;
            Ge_VideoParm_Val_and_QDCodeToUI();
            //推送小色阶信息多线程
            if (USBCamera1200_ImageOK_oThread == null && selectedCam != null)
            {
                // The field is only assigned while it is null, so this thread is started at most
                // once. As a background thread, it does not keep the process alive on exit.
                USBCamera1200_ImageOK_oThread = new Thread(USBCamera1200_ImageOK_void);
                USBCamera1200_ImageOK_oThread.IsBackground = true;
                USBCamera1200_ImageOK_oThread.Start();
            }
            btDianPingDraw.Selected = true;
        }
        /// <summary>
        /// Network-stream form of the two-camera view. It logs in the FL camera from
        /// mTeacherIPCam[0] with screen number 1 and the BF camera from mIPCamApc with screen
        /// number 2, then shows both players and loads the stream parameters into the UI. There is
        /// no early return: an empty mTeacherIPCam or mIPCamApc makes the index-0 access throw.
        /// </summary>
        private void OpenTwoCameraRtsp_20240108()
        {
            this.videoParam.ckSaveVideoParam.Visible = false;
            this.wnds.VideoSourPlayerlist[0].Visible = false;
            this.wnds.VideoSourPlayerlist[1].Visible = false;
            this.wnds.SelectedWindowIndex = 0;
            this.wnds.ScreenNumber = 2;
            // Refresh repaints the form and the splitter at once, so the hidden players and the
            // new layout appear before the logins run.
            this.Refresh();
            this.spEx3.Refresh();

            this.btAutoFocus.Enabled = this.btLighting.Enabled = this.btCorross.Enabled = this.btqiaozhinsheng.Enabled = this.btautoqiaozhinsheng.Enabled = this.btpinjin.Enabled//Disabled Cross and Correct Function
                = this.btpinjinAuto.Enabled = false;
            DispNameToSetmTeacherIPCam0("FL_camera".ToLower());
            IntPtr hwnd = IntPtr.Zero;
            // OnLoginIn hands back the play handle in hwnd and the server handle in the shared
            // mServerHandle field. Both are copied into the camera record immediately because the
            // next login overwrites mServerHandle.
            this.OnLoginIn(mTeacherIPCam[0].DeviceType, mTeacherIPCam[0].szIp, mTeacherIPCam[0].port.ToString(), mTeacherIPCam[0].szDeviceName, mTeacherIPCam[0].szUserName, mTeacherIPCam[0].szUserPsw, mTeacherIPCam[0].nSubChannel, 1, ref hwnd, ref mServerHandle, mTeacherIPCam[0].Camera_Pull_rul, mTeacherIPCam[0].FWVer, mTeacherIPCam[0].FWSN, mTeacherIPCam[0].ExpType, mTeacherIPCam[0].DirectConnect, mTeacherIPCam[0].Wan_CameraIP);
            mTeacherIPCam[0].hOpenChannel = hwnd;
            mTeacherIPCam[0].mServerHandle = mServerHandle;
            mTeacherIPCam[0].mVisbleDisplay = true;
            // ScreenNo is one-based, so window index 0 gives screen 1.
            mTeacherIPCam[0].ScreenNo = this.wnds.SelectedWindowIndex + 1;
            // The BF entry is moved to index 0. The i != 0 test skips the insert when BF
            // is already first.
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                if (mIPCamApc[i].DisplayUserName.ToLower() == "BF_camera".ToLower() && i != 0)
                {
                    var bfCam = mIPCamApc[i];
                    mIPCamApc.RemoveAt(i);
                    mIPCamApc.Insert(0, bfCam);
                    break;
                }
            }
            // hwnd is reset so the BF login starts from a zero handle and not from the FL
            // channel's handle.
            hwnd = IntPtr.Zero;
            // If no entry is named BF_camera, the entry that is already first is logged in as the
            // second camera.
            this.OnLoginIn(mIPCamApc[0].DeviceType, mIPCamApc[0].szIp, mIPCamApc[0].port.ToString(), mIPCamApc[0].szDeviceName, mIPCamApc[0].szUserName, mIPCamApc[0].szUserPsw, mIPCamApc[0].nSubChannel, 2, ref hwnd, ref mServerHandle, mIPCamApc[0].Camera_Pull_rul, mIPCamApc[0].FWVer, mIPCamApc[0].FWSN, mIPCamApc[0].ExpType, mIPCamApc[0].DirectConnect, mIPCamApc[0].Wan_CameraIP);
            mIPCamApc[0].hOpenChannel = hwnd;
            mIPCamApc[0].mServerHandle = mServerHandle;
            mIPCamApc[0].mVisbleDisplay = true;
            mIPCamApc[0].ScreenNo = 2;
            this.wnds.VideoSourPlayerlist[0].Visible = true;
            this.wnds.VideoSourPlayerlist[1].Visible = true;

            RtspReadVideoParamToUI();
            this.btMeause_t.Enabled = plPage13.Enabled = btCameraList.Enabled = false;
            this.btDianPingDraw.Selected = true;
            this.videoParam.Enabled = true;
        }
        /// <summary>
        /// Prepares the two-window view from the lower toolbar. It resets the infrared controls,
        /// leaves the measure button visible but disabled along with video parameters, video
        /// settings and the camera list, and selects the draw button. When the frame's WifiMode is
        /// "1", an existing key-check thread is aborted. In camera teacher status the top-right
        /// list button is disabled before IPcammVisbleDisplay updates the camera display.
        /// </summary>
        private void DocTwoScreen_20240108(FrameClass frame)
        {
            DoctheLowerToolbar.Bt2Screen.Selected = true;
            ssIsSetingInit();//界面恢复成红外功能关闭状态
            btMeause_t.Visible = true;
            btMeause_t.Enabled = plPage13.Enabled = videoParam.Enabled = btVideoSetting.Enabled = btCameraList.Enabled = false;
            btDianPingDraw.Selected = true;
            if (frame.WifiMode == "1")
            {
                if (KeyCheckoThread != null)
                {
                    this.KeyCheckoThread.Abort();
                }
            }

            if (this.mTeacherStatus == TeacherStatus.Cammera)
            {
                this.btRighTop_tList.Enabled = false;

            }
            IPcammVisbleDisplay();
        }
        public static List<string> NoMsgList = new List<string>();
        public static List<string> SaveMsg_formNoOpen = new List<string>();
        /// <summary>
        /// Applies the current font and the language texts to the Wi-Fi option dialog. The font
        /// loop reaches only the dialog's direct children; controls nested in group boxes get the
        /// font only by inheriting it from their parent.
        /// </summary>
        public void WifiOptionFormInit()
        {
            wifioptionform.Font = frame.CurFont;
            foreach (Control oc in wifioptionform.Controls)
            {
                oc.Font = frame.CurFont;
            }
            // Remove-then-add keeps a single subscription when this runs more than once.
            wifioptionform.ChoseScreenNoPl.VisibleChanged -= new System.EventHandler(this.wifioptionformChoseScreenNoPl_VisibleChanged);
            wifioptionform.ChoseScreenNoPl.VisibleChanged += new System.EventHandler(this.wifioptionformChoseScreenNoPl_VisibleChanged);
            if (Application.ProductName == "MJ WiFi System") wifioptionform.button3.Visible = false;
            wifioptionform.label9.Text = oLang.oReadLangFromIni("wifioptionform", "Text_label9");
            wifioptionform.groupBox1.Text = oLang.oReadLangFromIni("wifioptionform", "Text_groupBox1");
            wifioptionform.groupBox3.Text = oLang.oReadLangFromIni("wifioptionform", "Text_groupBox3");
            wifioptionform.groupBox2.Text = oLang.oReadLangFromIni("wifioptionform", "Text_groupBox2");
            wifioptionform.btSearchApc.Text = oLang.oReadLangFromIni("wifioptionform", "Text_btSearchApc");
            wifioptionform.button2.Text = oLang.oReadLangFromIni("wifioptionform", "Text_button2");
            wifioptionform.rdScreenNo0.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo0");
            wifioptionform.rdScreenNo1.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo1");
            wifioptionform.rdScreenNo2.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo2");
            wifioptionform.rdScreenNo3.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo3");
            wifioptionform.rdScreenNo4.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo4");
            wifioptionform.rdScreenNo5.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo5");
            wifioptionform.rdScreenNo6.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo6");
            wifioptionform.rdScreenNo7.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo7");
            wifioptionform.rdScreenNo8.Text = oLang.oReadLangFromIni("wifioptionform", "Text_rdScreenNo8");

            // Replaces the search button text read from the ini just above. The language file
            // 0x0804.ini gives a Chinese label; every other file, 0x0409.ini included, gives the
            // English one.
            if (frame.LangFileName == "0x0409.ini") wifioptionform.btSearchApc.Text = "Search APC";//语言类获取语言环境
            else if (frame.LangFileName == "0x0804.ini") wifioptionform.btSearchApc.Text = "扫描APC设备";
            else wifioptionform.btSearchApc.Text = "Search APC";
        }

        /// <summary>
        /// While the screen picker panel is visible, the dialog's other controls are disabled and
        /// each screen radio button is enabled only when its SaveWificam slot is empty. Hiding the
        /// panel re-enables those controls but leaves the radio buttons as they were.
        /// </summary>
        private void wifioptionformChoseScreenNoPl_VisibleChanged(object sender, EventArgs e)
        {
            if (wifioptionform != null)
            {
                if (!wifioptionform.IsDisposed)
                {
                    if (wifioptionform.ChoseScreenNoPl.Visible)
                    {
                        // Centers the panel with integer division. For an 800 x 600 dialog and a
                        // 300 x 200 panel: x = 400 - 150 = 250 and y = 300 - 100 = 200.
                        wifioptionform.ChoseScreenNoPl.Location = new System.Drawing.Point(wifioptionform.Width / 2 - wifioptionform.ChoseScreenNoPl.Width / 2, wifioptionform.Height / 2 - wifioptionform.ChoseScreenNoPl.Height / 2);
                        wifioptionform.btSearchApc.Enabled = wifioptionform.button2.Enabled = wifioptionform.button3.Enabled = wifioptionform.groupBox1.Enabled = wifioptionform.groupBox2.Enabled = wifioptionform.groupBox3.Enabled = false;
                        // Slot i is matched to a button with Name.Contains(i.ToString()), a
                        // substring test, so index 1 also matches any name holding 10 or 11. The
                        // foreach casts every child of choseScreenNoFlp to RadioButton, so a
                        // control of any other type there throws InvalidCastException.
                        for (int i = 0; i < SaveWificam.Length; i++)
                        {
                            if (SaveWificam[i] == null) { foreach (RadioButton ob in wifioptionform.choseScreenNoFlp.Controls) { if (ob.Name.Contains(i.ToString())) ob.Enabled = true; } }
                            else { foreach (RadioButton ob in wifioptionform.choseScreenNoFlp.Controls) { if (ob.Name.Contains(i.ToString())) ob.Enabled = false; } }
                        }
                    }
                    else { wifioptionform.btSearchApc.Enabled = wifioptionform.button2.Enabled = wifioptionform.button3.Enabled = wifioptionform.groupBox1.Enabled = wifioptionform.groupBox2.Enabled = wifioptionform.groupBox3.Enabled = true; }
                }
            }
        }


        /// <summary>
        /// Each reading keeps its number and its unit in separate fields; Transfer and BandWidth
        /// are doubles, while Interval stays text.
        /// </summary>
        public class iperfTestDataFamt
        {
            // Parse iPerf3 --json out put
            public string ID;
            public string Interval;
            public string Interval_Unit;
            public double Transfer;
            public string Transfer_Unit;
            public double BandWidth;
            public string BandWidth_Unit;
        }
        /// <summary>
        /// One channel of a multi-channel view: a display flag, a brightness that starts at 50,
        /// names, an x/y offset, a color and two OpenCvSharp Mat images, which own native image
        /// memory.
        /// </summary>
        public class MultiChanneListView
        {
            public int Is_DisplayImage;
            public int Brightness = 50;
            public string ImageName;
            public string ChanneName;
            public int x_offset;
            public int y_offset;
            public Mat bmp;
            public Color color;

            public Mat ScrColorImage;

        }
        /// <summary>
        /// Tree-node counterpart of IPCam, with the same login, channel and handle fields but no
        /// stream, firmware or Wi-Fi fields. Here protocolType is named through HHSDK.
        /// </summary>
        private class NodeProperty
        {
            public DVS_MACHINE_TYPE DeviceType; //设备类型，NVR/ATM/DVR...
            public bool bDecodeDevice;   //机器是否为解码器
            public bool bChannel;     //是否为通道，添加NVR时编辑框中输入为0，此属性为true
            public TreeNode hSelf;     //此节点
            public string szIp;    //机器IP，非NVR此为机器IP，NVR的通道为NVR的IP
            public int port;
            public string szDeviceName;  // 设备名称，非NVR通道此为设备名称，NVR的通道为“设备名－通道号”
            public int dwChannelNum;  //从实时状态下获取，关闭时为0
            public int dwDeviceID; //仅NVR的通道有用，本系统中编号
            public int dwChannelNo; //通道的序号，仅NVR的通道有用
            public HHSDK.NET_PROTOCOL_TYPE protocolType;  //协议类型，显示的通道固定为HTTP形式
            //与以下三个属性有关联
            public int dwPlayWndNo; //画面编号，若不播放，则为-1
            public bool bDDNS;    //是否使用域名登录
            public string szUserName;   //用户名
            public string szUserPsw;    //密码
            public IntPtr hRecord;    //录像操作句柄，仅NVR的通道有用
            public bool bFirst;    //仅NVR的通道有用，标识是否是该IP的NVR的第一个通道（在获取通道信息时有用）
            public bool bListen;    //是否侦听，仅NVR的通道有用
            public IntPtr hCaptrue;
            public string szRecordFile; //录像文件名
            public IntPtr hRecordFile; //录像句柄，仅NVR的通道有用
            public IntPtr hOpen; //实时视频播放HANDLE
            public IntPtr pParentProperty;
            public string DisplayUserName;//客户端显示给用户看的摄像机名称
            public int ScreenNo;         //显示用户名的画面的序号
            public int GroupNo;
            public string PhoneName;
        }
        /// <summary>
        /// Holds a screen number together with the IP and display name shown on that screen.
        /// </summary>
        private class NNNproe
        {
            public int ScreenNo;
            public string Ip;
            public string DisplayUserName;
        }

        /// <summary>
        /// A single static 1024-byte buffer that every caller in the process shares.
        /// </summary>
        static byte[] bytes = new byte[1024];
        /// <summary>
        /// Ansi CharSet makes the string fields marshal as single-byte ANSI text when the object
        /// goes to native code. Sequential layout keeps the order UserName, ip, prot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class ListScUser
        {
            public string UserName;
            public string ip;
            public string prot;
        }

        public static Hashtable workModeOpenStatus = new Hashtable();
        private static int doubleCount = 0;

        private static Thread StartLisin_str_Send_thread = null;

        public static List<string> WiFiCameraIPList = new List<string>();
        // 最终选中的wifi摄像机IP
        public static string Select_WiFiCamera_IP = NetAddress("WifiCameraIP");

        /// <summary>
        /// A router SSID plus nine camera entries, all held as strings.
        /// </summary>
        private class WifiCameraInfo
        {
            public string RouterSSID { get; set; }
            public string Camera1 { get; set; }
            public string Camera2 { get; set; }
            public string Camera3 { get; set; }
            public string Camera4 { get; set; }
            public string Camera5 { get; set; }
            public string Camera6 { get; set; }
            public string Camera7 { get; set; }
            public string Camera8 { get; set; }
            public string Camera9 { get; set; }

            /// <summary>
            /// Joins RouterSSID and Camera1 through Camera5 with '#'; Camera6 through Camera9 do
            /// not appear. A null property adds nothing, so SSID "R" with only Camera1 "A" set
            /// gives "R#A####".
            /// </summary>
            public override string ToString()
            {
                return RouterSSID + "#" + Camera1 + "#" + Camera2 + "#" + Camera3 + "#" + Camera4 + "#" + Camera5;
            }
        }

        private partial class work
        {
            private int result;
            public Socket mySocket;
            public System.Net.Sockets.TcpListener mylsn;
            public Rectangle ScreenArea;
            public IntPtr Handle_;
        }

        #endregion


        /// <summary>
        /// Steps value up by 1 in integer mode or by 0.001 in decimal mode until the checked digit
        /// is 0 or 5, then returns it. In integer mode the digit is the absolute value of
        /// (int)value % VERTRES, and the cast drops the fraction only for the test, so any fraction
        /// is carried into the result. In decimal mode the digit comes from value *
        /// MAX_SIZE_DEVICE_DESCRIPTION modulo 10. Rounding to three places after each step keeps
        /// float drift from building up, and a value whose digit is already 0 or 5 comes back
        /// unchanged.
        /// </summary>
        internal static float eg(float value, bool isTargetInteger)
        {
            // 确定增量值：如果是整数则为1，否则(即小数)为0.001
            float increment = isTargetInteger ? 1.0f : 0.001f;

            // 确定检查位数：检查次数由位数决定
            int checkCount = isTargetInteger ? VERTRES : MAX_SIZE_DEVICE_DESCRIPTION;

            // The loop is bounded by checkCount, so a value that never reaches a 0 or 5 digit is
            // returned after that many steps instead of looping on.
            for (int i = 0; i < checkCount; i++)
            {
                int checkValue;

                // 获取要检查的位数
                if (isTargetInteger)
                {
                    // 对于整数：获取整数的个位（0-9）
                    checkValue = Math.Abs((int)value % VERTRES);
                }
                else
                {
                    // 对于小数：获取小数的千分位（0-9）
                    checkValue = (int)(Math.Abs(value * MAX_SIZE_DEVICE_DESCRIPTION) % 10);
                }

                // 如果找到目标位数是0或5，跳出循环
                if (checkValue == 0 || checkValue == 5) break;

                // 增加值
                value += increment;

                // 避免浮点误差，进行精度控制
                value = (float)Math.Round(value, 3);
            }

            // When the loop runs out of steps, the returned value can still have a checked digit
            // other than 0 or 5.
            return value;
        }
    }
}
