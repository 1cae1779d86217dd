/*
 * Holds the application-wide state that the main form and its tools share: the camera collections,
 * branding and version text, run modes, save folders, Wi-Fi settings, fixed-size per-slot document
 * and video arrays, and drawing line widths, types, colours and alpha values. The constructor
 * first creates the three camera collections and the default picture folder. Only then, when given
 * a non-empty path, does it pass the instance to Setting.ReadAppFrameSettingFile. Removing a
 * camera goes through the LastRemovedCam setter, which updates listCams, SelectedCam and openCams
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Veltetec.oComponent;
using Veltetec.oTool;
using AppSetZentatoId;
namespace Veltetec
{
	public class FrameClass
    {
        public CamUiCtl camUiCtl = null;
        public OpenCams openCams = null;
        public ListCams listCams = null;
        /// <summary>
        /// Backing field of LastRemovedCam. After a removal it keeps pointing at the removed
        /// camera, even when the setter has disposed that camera.
        /// </summary>
        private CamUi lastRemovedCam = null;

        public ListDocs listDocs = null;

        public bool bRecordAudio = false;
        public bool bFindAudioDev = false;
        public string WiFiPreRs;

        public string LimitedPasswordSW;
        public string AppProductName;
        public string AppCopyRight;
        public string AppMainTilte;
        public string VerMajor;
        public string VerMinor;
        public string VerSub1;
        public string VerSub2;
        public string VerExt;
        public string CompanyName;
        public string CompanyNameFull;
        public string WebSite;
        public string AppIconPath;
        public string AppLogoPath;
        public string CompanyLogoPath;
        public AppMode AppMode { get; set; }
        public StartMode StartMode { get; set; }
        public RecordScreenMode RecordScreenMode { get; set; }
        public VideoToolType VideoToolType { get; set; }

        public SplitMode CamMode { get; set; }
        public CamUi SelectedCam { get; set; }
        /// <summary>
        /// Setting this performs the removal. The value is stored, dropped from listCams, and
        /// cleared from SelectedCam when IsDevice matches. If an open camera matches, the value is
        /// removed from openCams, marked closed and disposed. Only the first matching open camera
        /// is handled, because the loop breaks after it.
        /// </summary>
        public CamUi LastRemovedCam {
            get { return lastRemovedCam; }
            set{
                lastRemovedCam = value;
                listCams.Remove(value);
                if (value.IsDevice(SelectedCam)) SelectedCam = null;
                for (int i = 0; i < openCams.Count; i++) {
                    if (value.IsDevice(openCams[i])) {
                        // The match is tested against openCams[i], but Remove is called with
                        // value, the object passed to the setter.
                        openCams.Remove(value);
                        value.OpenStatus = OpenStatus.Close;
                        value.Dispose();
                        // Assigning null only clears the setter's local parameter, so
                        // lastRemovedCam still refers to the disposed object.
                        value = null;
                        break;
                    }
                }
            }
        }

        public SplitMode DocMode { get; set; }
        public string DefaultCam1Path { get; set; }
        public string DefaultCam2Path { get; set; }
        public KeyList DefaultCam1Key { get; set; }
        public KeyList DefaultCam2Key { get; set; }
        public int vCount { get; set; }

        public SplitVideoScreen BtSplitVideo { get; set; }
        public VideoTool VideoTool { get; set; }       
        public DocVideoTool DocVideoTool { get; set; }  
       
        public VideoParam VideoParam { get; set; }
        public drawsetting drawsetting { get; set; }
        public InsertFontPic InsertFontPic { get; set; }
        public TheLowerToolbar TheLowerToolbar { get; set; }

        public IntPtr UserMsgWnd { get; set; }
        public IntPtr SystemMsgWnd { get; set; }

        public string RemovedCamDevicePath { get; set; }
        public Font CurFont;
        public Font OldFont;
        public string LangFileName;
        public drawTool drawTool { get; set; }

        public string PictureSavePath { get; set; }

        public string PictureSavePrefix { get; set; }
        public string PictureSaveNameFormat { get; set; }
        public string PictureSaveSuffix { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so it can be read before any settings file
        /// sets it.
        /// </summary>
        public string AutoTimeSet { get; set; } = "";
        public string VideoSavePath { get; set; }

        public string PDFSavePath { get; set; }

        public string SaveSelectKeMu { get; set; }
        public string OCRSavePath { get; set; }


        /// <summary>
        /// 是否是WiFi
        /// </summary>
        public bool IsWiFi { get; set; }

        /// <summary>
        /// Wifi模式   临时AP模式：0 ；局域网模式：1
        /// </summary>
        public string WifiMode { get; set; }

        /// <summary>
        /// wifi临时AP开起时，自动连接去掉“临时AP模式”后缀的 SSID
        /// </summary>
        public string WifiAPcAutoConSSID { get; set; }
        public bool IsRecordAudio { get; set; }

        public int videoDegree = 0;

        /// <summary>
        /// 用于记录当前开起的文档的缩放比
        /// </summary>
        public int[] DocZoomValue = new int[100];
        /// <summary>
        /// Like DocZoomValue, this array and the arrays down to BackUp_Teacher_CurFilePath have
        /// exactly 100 slots, so valid indexes run from 0 to 99. Int slots start at 0 and string
        /// slots start at null.
        /// </summary>
        public int[] rotateDegree = new int[100];

        public int[] VideoRotateDegree = new int[100];

        public string[] CurFilePath = new string[100];
        public string[] BackUp_Sduit_CurFilePath = new string[100];
        public string[] BackUp_Teacher_CurFilePath = new string[100];
        public string OpenDosFilePath = null;

        public bool IsVideoPdf = false;
        public bool IsVideoPrint = false;
        public bool IsVideoSendEmail = false;

        public bool IsWindowNoShowOpenFail = false;
        public string WindowNoShowOpenFailName = null;

        public string BeforeSnapFilePath = null;

        /// <summary>
        /// 尝试选中setDevs，ture则是假选中，用于无线版面
        /// </summary>
        public bool IsTrySelsetDev = false;

        public int Before_spEx3_Panel1MinSize = 0;
        public int Before_spEx3_SplitterDistance = 0;
        public bool IsDocToVideo = false;

        /// <summary>
        /// 无线模式下，冻结分割窗体变动功能开关
        /// </summary>
        public bool IsResLock = true;

        ///wifi下：去传图、接收图、演示
        public int showformbutton = 0;
        ///wifi下：视频窗口当前测量数据
        public string VideoSaveMeasuringData = "";
        ///wifi下：文档窗口当前测量数据
        public string DocSaveMeasuringData = "";
        ///wifi下：文档窗口当前测量图片
        public string DocSaveMeasuringDataPic = "";

        public int WiFiAudioValue = 35;

        public bool IsWifiAudioOpen = false;

        public int CurrentLEDValue = 0;

        /// <summary>
        /// 记录预览模式下新建文档的个数
        /// </summary>
        public int KoNewDocumentCount = 0;
        /// <summary>
        /// 视频线宽
        /// </summary>
        public int SaveVideoLineWith = 4;
        /// <summary>
        /// 视频全屏线宽
        /// </summary>
        public int SaveVideoFullScreenLineWith = 4;
        /// <summary>
        /// 文档线宽
        /// </summary>
        public int SaveDocLineWith = 4;
        /// <summary>
        /// 文档全屏线宽
        /// </summary>
        public int SaveDocFullScreenLineWith = 4;
        /// <summary>
        /// 视频线型
        /// </summary>
        public int SaveVideoLinetype = 1;
        /// <summary>
        /// 视频全屏线型
        /// </summary>
        public int SaveVideoFullScreenLinetype = 1;
        /// <summary>
        /// 文档线型
        /// </summary>
        public int SaveDocLinetype = 1;
        /// <summary>
        /// 文档全屏线型
        /// </summary>
        public int SaveDocFullScreenLinetype = 1;
        /// <summary>
        /// 视频线颜色透明度
        /// </summary>
        public double fullscreenAlphaValue = 0;

        /// <summary>
        /// 实物台线颜色透明度
        /// </summary>
        public double BoothAlphaValue = 0;
        /// <summary>
        /// 实物台线颜色透明度
        /// </summary>
        public double BoothFullScreenAlphaValue = 0;
        /// <summary>
        /// 文档线颜色透明度
        /// </summary>
        public double DocAlphaValue = 0;
        /// <summary>
        /// 文档全屏线颜色透明度
        /// </summary>
        public double DocFullScreenAlphaValue = 0;
        /// <summary>
        /// 视频线颜色
        /// </summary>
        public System.Drawing.Color[] fullscreenColorValue = new System.Drawing.Color[1];
        /// <summary>
        /// 实物台线颜色
        /// </summary>
        public System.Drawing.Color[] BoothColorValue = new System.Drawing.Color[1];
        /// <summary>
        /// 实物台线颜色
        /// </summary>
        public System.Drawing.Color[] BoothFullScreenColorValue = new System.Drawing.Color[1];
        /// <summary>
        /// 文档线颜色
        /// </summary>
        public System.Drawing.Color[] DocColorValue = new System.Drawing.Color[1];
        /// <summary>
        /// 文档全屏线颜色
        /// </summary>
        public System.Drawing.Color[] DocFullScreenColorValue = new System.Drawing.Color[1];
        /// <summary>
        /// 判断文档快照是否是通过扫描识别获得的
        /// </summary>
        public bool IsDocScanFormSnapShot = false;
        /// <summary>
        /// Order matters: the collections exist before the settings file is read, so the reader and
        /// later calls find them non-null. With a null or empty path no file is read and every
        /// field keeps its declared default.
        /// </summary>
        public FrameClass(string settingFilePath) {
            camUiCtl = new CamUiCtl();            
            openCams = new OpenCams();
            // listCams receives this instance when it is built.
            listCams = new ListCams(this);
            // The default folder, the one ExecuteAdSetting compares with; the settings ini may name another.
            PictureSavePath = "C:\\Users\\Public\\Documents\\" + System.Windows.Forms.Application.ProductName.Replace("_", "").Replace(" ", "");
            
            // The default folder above drops every underscore and space from the product name, so
            // a product name "A_b c" gives a folder ending in "Abc".
            if (!string.IsNullOrEmpty(settingFilePath)) {
                Setting.ReadAppFrameSettingFile(this, settingFilePath);
            }
        }



        /// <summary>
        /// Selection kinds named by MainForm.DocRotateFlipZoom.cs.
        /// </summary>
        public class SlctP
        {
        }
	}
}
