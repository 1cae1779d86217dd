using System.Windows.Forms;
using AxKoDrawLib;

namespace Veltetec
{
    public partial class MainForm
    {
        /// <summary>
        /// Builds the window (InitializeComponent runs Parts 2 to 5), then what the other partials
        /// expect before Load and Shown: the frame over the app's settings ini, the drawing windows
        /// over the nine canvases, the decoder slots, the album views and the start bar; then the product
        /// information and the language and font of the interface.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // The picture buttons float over the picture (tabVideoPage, filling their panel, lay in front of them).
            btPrePictrue.BringToFront();
            btNextPicture.BringToFront();
            frame = new FrameClass(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Application.ProductName + ".ini");
            wnds = new KoWindow(tabVideoPage.Panel2, new AxKoDraw[] { pnDoc1, pnDoc2, pnDoc3, pnDoc4, pnDoc5, pnDoc6, pnDoc7, pnDoc8, pnDoc9 });
            foreach (AForge.Controls.VideoSourcePlayer player in wnds.VideoSourPlayerlist)
                player.VisibleChanged += wnds_VideoSourPlayerlist_VisibleChanged;
            hw_Players = new hw[wnds.KoWindows.Count];
            bidu_hw_Players = new hw[wnds.KoWindows.Count];
            for (int i = 0; i < hw_Players.Length; i++)
            {
                hw_Players[i] = new hw();
                bidu_hw_Players[i] = new hw();
            }
            olv = new oPhotoAlbum2.oListView(lvDoc);
            otv = new oPhotoAlbum2.oTreeView(new TreeView());
            mEnumCallback = EnumCallbackX64;
            // The start bar and its menu, which is the tray icon's too: buttons and items joined to
            // their FormMenubt*/FormMenumn* handlers (MainForm.LessonScreenRecording.cs, 85.cs, 87.cs, 88.cs, 3.cs).
            FormMenu = new KoPaVideoFormMenu();
            FormMenu.btBooth.Click += FormMenubtBooth_Click;
            FormMenu.btWeiKe.Click += FormMenubtWeiKe_Click;
            FormMenu.btBeiKe.Click += FormMenubtBeiKe_Click;
            FormMenu.btDesktop.Click += FormMenubtDesktop_Click;
            FormMenu.btMenu.Click += FormMenubtMenu_Click;
            FormMenu.btMin.Click += FormMenubtMin_Click;
            FormMenu.mnFileSaveSetUp.Click += FormMenumnFileSaveSetUp_Click;
            FormMenu.mnRecordScreeenSet.Click += FormMenumnRecordScreeenSet_Click;
            FormMenu.mnbtModifyWifiName.Click += FormMenumnbtModifyWifiName_Click;
            FormMenu.mnHelp.Click += FormMenumnHelp_Click;
            FormMenu.mnRightExit.Click += FormMenumnRightExit_Click;
            FormMenu.mnbtMenu.Closed += mnbtMenu_Closed;
            notifyIconMainForm.ContextMenuStrip = FormMenu.mnbtMenu;
            InitAsemblyInformation();
            SoftwareUiLangueAndFont();
        }

        /// <summary>
        /// Disposes the designer's components (the timers among them) with the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// An address of the camera network, from [Network] in the app's settings ini; this
        /// machine when the setting is missing.
        /// </summary>
        internal static string NetAddress(string key)
        {
            string ini = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Application.ProductName + ".ini";
            string value = oLang.oReadStringFromIni("Network", key, ini);
            return string.IsNullOrEmpty(value) || value == "99999" ? "127.0.0.1" : value;
        }

        /// <summary>
        /// A login from [Login] in the app's settings ini: the network cameras' account (CameraUser,
        /// CameraPassword, and CameraOldPassword that older cameras take) and the classroom FTP
        /// server's (FtpUser, FtpPassword).
        /// </summary>
        internal static string Login(string key)
        {
            return oLang.oReadStringFromIni("Login", key, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Application.ProductName + ".ini");
        }
    }
}
