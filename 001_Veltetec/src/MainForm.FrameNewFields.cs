/*
 * Holds the MainForm fields that the firmware-update, hidden-window and device-tree code share.
 * These are the helper forms, the FTP client, the camera lists, and the flags that track closing
 * and uploading.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Veltetec;
using AppSetZentatoId;
using Veltetec.oComponent;
using AForge.Controls;
using Newtonsoft.Json;
using System.Management;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DbupClient;
using System.Security.Policy;
using System.Drawing.Drawing2D;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region Constructor

        #region FrameNew

        //启动后台
        public HideMainForm Hidemainform;
        //啟動Upd
        private UpDataFwForm UpDataFwform = null;

        /// <summary>
        /// Replaced by a new client on every upload, so only the latest upload's events are wired.
        /// </summary>
        private clsFTP cFTP;
        /// <summary>
        /// Used as the initial StringBuilder capacity for parsed replies and the remembered folder
        /// path.
        /// </summary>
        private const int MAX_PATH = 260;
        private System.Windows.Forms.Panel P1;
        private System.Windows.Forms.Panel P2;
        private System.Windows.Forms.Panel P3;
        public System.Windows.Forms.OpenFileDialog openFileDialog1;
        public TabBar tabVideoScreen = null;
        public TipButton btTeacherCamera = null;

        public System.Windows.Forms.Label lbIPC_Couunt;

        private BufferedTreeView treeDevices = null;

        private System.Windows.Forms.ProgressBar progressBar1;

        List<WifiCameraInfo> wifiInfo = new List<WifiCameraInfo>();
        List<IPCam> mIPCamApc = new List<IPCam>();
        #endregion

        private bool IsHidemainform_colse = false;

        private bool IsUpDataIng = false;
        /// <summary>
        /// When 9, cameras map to tab names taken from tabVideoScreen.Text; any other value maps
        /// them to P1–P3.
        /// </summary>
        private int MaxScreenCount = 9;

        /// <summary>
        /// Screen DPI; 96 or less leaves the update form's font unscaled.
        /// </summary>
        int dd_DPI = 0;
        private bool IsSoftAutoClose_ = false;

        #endregion Constructor
    }
}
