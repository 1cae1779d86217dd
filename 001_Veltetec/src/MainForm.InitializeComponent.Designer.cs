using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using Veltetec.oComponent;
using Veltetec.oTool;
using static Veltetec.oTool.TheUpperToolbar;

namespace Veltetec
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class MainForm : Veltetec.KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
	{
        private void InitializeComponent()
        {
			this.components = new  System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new  System.ComponentModel.ComponentResourceManager(typeof(Veltetec.MainForm));
			this.button1 = new  Button();
			this.mnListViewRight = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnRightOpen = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightOpenPath = new  System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new  System.Windows.Forms.ToolStripSeparator();
			this.mnRightCut = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightCopy = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightPaste = new  System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new  System.Windows.Forms.ToolStripSeparator();
			this.mnRightDel = new  System.Windows.Forms.ToolStripMenuItem();
			this.nmRightAllDel = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightRename = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightOCR = new System.Windows.Forms.ToolStripMenuItem();
			this.mnRightEmail = new  System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new  System.Windows.Forms.ToolStripSeparator();
			this.mnRightrefresh = new  System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new  System.Windows.Forms.ToolStripSeparator();
			this.mnSendFileToPhone = new  System.Windows.Forms.ToolStripMenuItem();
			this.tabUpperToolbar = new  Veltetec.oComponent.TabControlEx();
			this.tabPage20 = new  System.Windows.Forms.TabPage();
			this.objectTool = new  ObjectTool();
			this.tabPage22 = new  System.Windows.Forms.TabPage();
			
			this.DocobjectTool = new  ObjectTool();
			this.tabTool = new  Veltetec.oComponent.TabControlEx();
			this.tabPage1 = new  System.Windows.Forms.TabPage();
			this.videoTool = new  Veltetec.oTool.VideoTool();
			this.tabPage2 = new  System.Windows.Forms.TabPage();
			this.drawtoolPl = new  System.Windows.Forms.FlowLayoutPanel();
			this.btPencil = new  Veltetec.oComponent.TipButton();
			this.btzhixian = new  Veltetec.oComponent.TipButton();
			this.btYingYuangbi = new  Veltetec.oComponent.TipButton();
			this.btTRetLine = new  Veltetec.oComponent.TipButton();
			this.btetRectangle = new  Veltetec.oComponent.TipButton();
			this.btetEllipse = new  Veltetec.oComponent.TipButton();
			this.btetConcentriCircles = new  Veltetec.oComponent.TipButton();
			this.btetIsosceles_tri = new  Veltetec.oComponent.TipButton();
			this.btSetFont = new  Veltetec.oComponent.TipButton();
			this.btinsterFont = new  Veltetec.oComponent.TipButton();
			this.btCorross = new  Veltetec.oComponent.TipButton();
			this.videoParam = new  Veltetec.oTool.VideoParam();

			this.Docmeasureset = new  drawsetting();
			this.Docmeasure = new  measure();
			
			
			this.lbIPC_Couunt = new  System.Windows.Forms.Label();
			this.fudongLp = new  System.Windows.Forms.FlowLayoutPanel();
			this.btAllCameraSetDefParm = new  Veltetec.oComponent.TipButton();
			this.btInPutToStudet = new  Veltetec.oComponent.TipButton();
			this.btIsVideoParam = new  Veltetec.oComponent.TipButton();
			this.btTo_Sdut_DiaoDin = new  Veltetec.oComponent.TipButton();
			this.btIsHandUpEnabled = new  Veltetec.oComponent.TipButton();
			this.btCloseAPPPowerOff = new  Veltetec.oComponent.TipButton();
			this.btResetYiTeiJi = new  Veltetec.oComponent.TipButton();
			this.btAPPRest = new  Veltetec.oComponent.TipButton();
			this.btClearAPPUser = new  Veltetec.oComponent.TipButton();
			this.btAPPsoftUp = new  Veltetec.oComponent.TipButton();
			this.btAPPOtherSoftSetup = new  Veltetec.oComponent.TipButton();
			this.btAppIntel = new  Veltetec.oComponent.TipButton();
			this.btBlackScreen = new  Veltetec.oComponent.TipButton();
			this.btSdut_Camera_SnapShot = new  Veltetec.oComponent.TipButton();
			this.plPage16 = new  Panel();
			this.lbPhoneAppQDcode = new  Label();
			this.PhoneAppQDcode = new  PictureBox();
			this.lbPicQdCode = new  Label();
			this.PicQdCode = new  PictureBox();
			this.videoPageAdj = new  Panel();
			this.lbPreFormat = new  Label();
			this.lb1200cameraRtsp_pres = new  Label();
			this.lbPreRes = new  Label();
			this.combox_camera_frame_rate_ = new  ComboBoxEx();
			this.combox_camera_list_ = new  ComboBoxEx();
			this.cbSnapRes = new  ComboBoxEx();
			this.cbSnapFormat = new  ComboBoxEx();
			this.cbPreRes = new  ComboBoxEx();
			this.cbPreFormat = new  ComboBoxEx();
            
			this.treeDevices = new  BufferedTreeView();
			this.btqiaozhinsheng = new  Veltetec.oComponent.TipButton();
			this.fpltoptools = new  System.Windows.Forms.FlowLayoutPanel();
			this.btOpenFile = new  Veltetec.oComponent.TipButton();
			this.btsave = new  Veltetec.oComponent.TipButton();
			this.btReCamera = new  Veltetec.oComponent.TipButton();
			this.btefModifyReSize = new  Veltetec.oComponent.TipButton();
			this.btDrag = new  Veltetec.oComponent.TipButton();
			this.btUndo = new  Veltetec.oComponent.TipButton();
			this.btRedo = new  Veltetec.oComponent.TipButton();
			this.btDel = new  Veltetec.oComponent.TipButton();
			this.btSpit9Screen = new  Veltetec.oComponent.TipButton();
			this.btfitFilp = new  Veltetec.oComponent.TipButton();
			this.btFitMirrow = new  Veltetec.oComponent.TipButton();
			this.btSnapshot = new  Veltetec.oComponent.TipButton();
			this.btContinueSnap = new  Veltetec.oComponent.TipButton();
			this.btPrintScreen = new  Veltetec.oComponent.TipButton();
			this.btRecord = new  Veltetec.oComponent.TipButton();
			this.btRecordScreen = new  Veltetec.oComponent.TipButton();
			this.btautoqiaozhinsheng = new  Veltetec.oComponent.TipButton();
			this.btpinjin = new  Veltetec.oComponent.TipButton();
			this.btpinjinAuto = new  Veltetec.oComponent.TipButton();
			this.btqeiqi = new  Veltetec.oComponent.TipButton();
			this.btAutoFocus = new  Veltetec.oComponent.TipButton();
			this.btLighting = new  Veltetec.oComponent.TipButton();
			this.btMuliChannel = new  Veltetec.oComponent.TipButton();
			this.btColorMuliChannel = new  Veltetec.oComponent.TipButton();
			this.lbRecordTime = new  System.Windows.Forms.Label();
			this.lbStudentName = new  System.Windows.Forms.Label();
			this.button4 = new  System.Windows.Forms.Button();
			this.btMsg_Ask = new  Veltetec.oComponent.TipButton();
			this.imageList1 = new  System.Windows.Forms.ImageList(this.components);
			this.openFileDialog1 = new  System.Windows.Forms.OpenFileDialog();
			this.fontDialog1 = new  System.Windows.Forms.FontDialog();
			this.mnRightSlideshow = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnRightPlay = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightPause = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightStop = new  System.Windows.Forms.ToolStripMenuItem();
			this.tmrZoom = new  System.Windows.Forms.Timer(this.components);
			this.printDt1 = new  System.Drawing.Printing.PrintDocument();
			this.lbVideoToolsText = new  System.Windows.Forms.Label();
			this.pictureBox1 = new  System.Windows.Forms.PictureBox();

			this.panelEx1 = new  Veltetec.oComponent.PanelEx();
			this.cbFileTypeFilter = new  Veltetec.oComponent.ComboBoxEx();
			
			this.panelEx2 = new  Veltetec.oComponent.PanelEx();
			this.TabPicMes = new  System.Windows.Forms.Panel();
			this.lvDoc = new  Veltetec.oComponent.ListViewEx();
			this.Header1 = new  System.Windows.Forms.ColumnHeader();
			this.Header2 = new  System.Windows.Forms.ColumnHeader();
			this.Header3 = new  System.Windows.Forms.ColumnHeader();
			this.Header4 = new  System.Windows.Forms.ColumnHeader();
			this.Header5 = new  System.Windows.Forms.ColumnHeader();
			this.tbResult = new  System.Windows.Forms.TextBox();
			this.btTabPicMes_2 = new  Veltetec.oComponent.TipButton();
			this.btTabPicMes_1 = new  Veltetec.oComponent.TipButton();
			this.tabVideoPage = new  System.Windows.Forms.SplitContainer();
			this.btTeacherCamera = new  Veltetec.oComponent.TipButton();
			this.tabVideoScreen = new  Veltetec.oComponent.TabBar();
			this.progressBar1 = new  System.Windows.Forms.ProgressBar();
			this.Corror2 = new  System.Windows.Forms.Panel();
			this.Corror1 = new  System.Windows.Forms.Panel();
			//
			//H264Picbox
			//
			this.H264Picbox = new  System.Windows.Forms.PictureBox();
			this.lbToAvi = new  System.Windows.Forms.Label();
			//
			//UI_1_bonttom
			//
			this.UI_1_bonttom = new  System.Windows.Forms.FlowLayoutPanel();
			this.trackZoom = new  Veltetec.oComponent.TrackEditBarEx();
			this.btnActualSize = new  Veltetec.oComponent.TipButton();
			this.btnAdaptSize = new  Veltetec.oComponent.TipButton();
			this.btnOneScreen = new  Veltetec.oComponent.TipButton();
			this.btnTwoScreen = new  Veltetec.oComponent.TipButton();
			this.btnFourScreen = new  Veltetec.oComponent.TipButton();
			//
			//UI_1_Top
			//
			this.UI_1_Top = new  System.Windows.Forms.FlowLayoutPanel();
			this.videoSourcePlayer1 = new  AForge.Controls.VideoSourcePlayer();
			this.MultipleScreen = new  AxKoDrawLib.AxKoDraw();
			this.VideoDraw = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc9 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc8 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc7 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc4 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc6 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc3 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc5 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc2 = new  AxKoDrawLib.AxKoDraw();
			this.pnDoc1 = new  AxKoDrawLib.AxKoDraw();
			this.pb_SSKDK0 = new  Panel();
			this.btMeasuScale = new  Veltetec.oComponent.TipButton();
			this.btMeasuePolygon = new  Veltetec.oComponent.TipButton();
			this.btMeasueLine = new  Veltetec.oComponent.TipButton();
			this.btmnMenu = new  Veltetec.oComponent.TipButton();
			this.lbZoom_Display = new  Label();
			this.tabMacpic = new  Veltetec.oTool.TabMacpic();
			this.isBlack_peanl = new  System.Windows.Forms.Panel();
			this.PrintStarting = new  System.Windows.Forms.Label();
			this.button5 = new  System.Windows.Forms.Button();
			this.btlayoutForm = new  Veltetec.oComponent.TipButton();
			this.textBox1 = new  System.Windows.Forms.TextBox();
			this.textBox2 = new  System.Windows.Forms.TextBox();
			this.button3 = new  System.Windows.Forms.Button();
			this.cbVideoDevice = new  Veltetec.oComponent.ComboBoxEx();
			this.TopMsgText = new  System.Windows.Forms.Label();
			this.audiopanel = new  System.Windows.Forms.Panel();
			this.combox_auido_input_devices_ = new  System.Windows.Forms.ComboBox();
			this.listStudentURL = new  System.Windows.Forms.ListBox();
			this.ckSetupMode = new  System.Windows.Forms.CheckBox();
			this.listStudentName = new  System.Windows.Forms.ListBox();
			this.txtInsertText = new  System.Windows.Forms.TextBox();
			this.btShow = new  Veltetec.oComponent.TipButton();
			
			//
			//tabUpperToolbar1
			//
			this.tabUpperToolbar1 = new  Veltetec.oComponent.TabControlEx();
			this.tabPage26 = new  TabPage();
			this.ToolEdit = new VideoToolEdit();
			this.tabPage27 = new  TabPage();
			this.DoctoolEdit = new  Veltetec.oTool.TheUpperToolbar.ToolEdit();
			this.mnGlobaSet = new  System.Windows.Forms.MenuStrip();
			this.mnAdVancedSetting = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnSetting = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnLanguage = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnChinesePRC = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnChineseTai = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnEgnlish = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnJapanese = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnSweden = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnDeutsch = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnRussian = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnPortuguese = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnSpanish = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnHelp = new  System.Windows.Forms.ToolStripMenuItem();
			this.tsmnAbout = new  System.Windows.Forms.ToolStripMenuItem();
			this.trmAFtrue = new  System.Windows.Forms.Timer(this.components);
			this.mnlinewidth = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.linewidth1 = new  System.Windows.Forms.ToolStripMenuItem();
			this.linewidth2 = new  System.Windows.Forms.ToolStripMenuItem();
			this.linewidth3 = new  System.Windows.Forms.ToolStripMenuItem();
			this.linewidth4 = new  System.Windows.Forms.ToolStripMenuItem();
			this.linewidth5 = new  System.Windows.Forms.ToolStripMenuItem();
			this.linewidth6 = new  System.Windows.Forms.ToolStripMenuItem();
			this.linewidth7 = new  System.Windows.Forms.ToolStripMenuItem();
			this.linewidth8 = new  System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog = new  System.Windows.Forms.SaveFileDialog();
			this.dlg = new  System.Windows.Forms.PrintDialog();
			this.tabPage21 = new  System.Windows.Forms.TabPage();
			this.DoctheLowerToolbar = new  Veltetec.oTool.DoctheLowerToolbar();
			this.tabPage12 = new  TabPage();
			this.theLowerToolbar = new  Veltetec.oTool.TheLowerToolbar();
			this.tabLowerToolbar = new  Veltetec.oComponent.TabControlEx();
			this.mnFullScreenRight = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnRightFullScreenFitWidthScale = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightFullScreenActual = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightFullScreenFitSizeScale = new  System.Windows.Forms.ToolStripMenuItem();
			this.mnRightFullScreenQuit = new  System.Windows.Forms.ToolStripMenuItem();
			this.CheckMp4IsExists = new  System.Windows.Forms.Timer(this.components);
			this.mainformIsshow = new  System.Windows.Forms.Timer(this.components);
			this.AllVideolistCombox = new  Veltetec.oComponent.ComboBoxEx();
			this.PreviewResToolTip = new  System.Windows.Forms.ToolTip(this.components);

			this.btPush = new  Veltetec.oComponent.TipButton();
			this.pl4gonggu = new  System.Windows.Forms.FlowLayoutPanel();
			this.btCamera = new  Veltetec.oComponent.TipButton();
			this.btPull = new  Veltetec.oComponent.TipButton();
			this.btHelp = new  Veltetec.oComponent.TipButton();
			this.btSetting = new  Veltetec.oComponent.TipButton();
			this.btDownloadHelp = new  Veltetec.oComponent.TipButton();
			
			this.DocdrawTool = new oTool.drawTool();
			this.btPrePictrue = new oTool.BtPrePictrue();
			this.btNextPicture = new oTool.BtNextPictrue();
			this.DoclistThumbnail = new  Veltetec.oTool.TheUpperToolbar.ListThumbnail();
			this.btFileManageForm = new  Veltetec.oComponent.TipButton();
			this.notifyIcon1 = new  System.Windows.Forms.NotifyIcon(this.components);
			this.mnSelcetCalibration = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new  System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new  System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new  System.Windows.Forms.ToolStripMenuItem();
			this.toWorkHomeOpenFileDialog = new  System.Windows.Forms.OpenFileDialog();
            
			this.spExleft = new  System.Windows.Forms.SplitContainer();
			this.btDianPingDraw = new  Veltetec.oComponent.TipButton();
			this.btVideoSetting = new  Veltetec.oComponent.TipButton();
			this.btMeause_t = new  Veltetec.oComponent.TipButton();
			this.btsystemsetting = new  Veltetec.oComponent.TipButton();
			this.btCameraList = new  Veltetec.oComponent.TipButton();
			this.plPage13 = new  Panel();
			this.lb_ffff = new  Label();
			this.plPage17 = new  Panel();
			this.plPage11 = new  Panel();
			//
			//Docdrawset
			//
			this.Docdrawset = new  drawsetting();
			this.btRighTop_tList = new  Veltetec.oComponent.TipButton();
			this.mnbtRighTop_tList = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.PDF_save = new  System.Windows.Forms.ToolStripMenuItem();
			this.ReportWord = new  System.Windows.Forms.ToolStripMenuItem();
			this.ReportExecl = new  System.Windows.Forms.ToolStripMenuItem();
			this.PrintImage = new  System.Windows.Forms.ToolStripMenuItem();
			this.ReportEmail = new  System.Windows.Forms.ToolStripMenuItem();
			this.mneraser = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.Delobj = new  System.Windows.Forms.ToolStripMenuItem();
			this.eraser = new  System.Windows.Forms.ToolStripMenuItem();
			this.mn9split = new  System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnfullScreen = new  System.Windows.Forms.ToolStripMenuItem();
			this.mn1Screen = new  System.Windows.Forms.ToolStripMenuItem();
			this.mn2Screen = new  System.Windows.Forms.ToolStripMenuItem();
			this.mn4Screen = new  System.Windows.Forms.ToolStripMenuItem();
			this.mn9Screen = new  System.Windows.Forms.ToolStripMenuItem();
			this.OpoenPeanlSSS = new  System.Windows.Forms.Panel();
			this.btDianPingNew = new  Veltetec.oComponent.TipButton();
            this.notifyIconMainForm = new System.Windows.Forms.NotifyIcon(this.components);
            this.mn1ScreenRight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnRight1ScreenFitWidthScale = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRight1ScreenScreenActual = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRight1ScreenFitSizeScale = new System.Windows.Forms.ToolStripMenuItem();
            this.lstbxFtpStats = new System.Windows.Forms.ListBox();
            this.mnbtmnMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btSavePathSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.btSavePictureFromat = new System.Windows.Forms.ToolStripMenuItem();
            this.btDrawToolSetUp = new System.Windows.Forms.ToolStripMenuItem();
            this.btDiaoDinSetUp = new System.Windows.Forms.ToolStripMenuItem();
            this.btTestReault = new System.Windows.Forms.ToolStripMenuItem();
            this.UI_1_bonttom_line = new System.Windows.Forms.Panel();
            this.btSelectIPcam = new TipButton();
            this.MultiChannelImageList = new System.Windows.Forms.ImageList(this.components);
            this.Exptimer1 = new System.Windows.Forms.Timer(this.components);
            this.picLoading = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.spEx1)).BeginInit();
            this.spEx1.Panel1.SuspendLayout();
            this.spEx1.Panel2.SuspendLayout();
            this.spEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spEx3)).BeginInit();
            this.spEx3.Panel1.SuspendLayout();
            this.spEx3.Panel2.SuspendLayout();
            this.spEx3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spEx2)).BeginInit();
            this.spEx2.Panel1.SuspendLayout();
            this.spEx2.SuspendLayout();
            this.pnTop.SuspendLayout();
            this.pnMainFlag.SuspendLayout();
            this.mnListViewRight.SuspendLayout();
            this.tabUpperToolbar.SuspendLayout();
            this.tabPage20.SuspendLayout();
            this.tabPage22.SuspendLayout();
            this.tabTool.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.drawtoolPl.SuspendLayout();
            this.fudongLp.SuspendLayout();
            this.plPage16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PhoneAppQDcode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicQdCode)).BeginInit();
            this.videoPageAdj.SuspendLayout();
            this.fpltoptools.SuspendLayout();
            this.mnRightSlideshow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.TabPicMes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabVideoPage)).BeginInit();
            this.tabVideoPage.Panel1.SuspendLayout();
            this.tabVideoPage.Panel2.SuspendLayout();
            this.tabVideoPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.H264Picbox)).BeginInit();
            this.UI_1_bonttom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MultipleScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VideoDraw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc1)).BeginInit();
            this.pb_SSKDK0.SuspendLayout();
            this.isBlack_peanl.SuspendLayout();
            this.tabUpperToolbar1.SuspendLayout();
            this.tabPage26.SuspendLayout();
            this.tabPage27.SuspendLayout();
            this.mnGlobaSet.SuspendLayout();
            this.mnlinewidth.SuspendLayout();
            this.tabPage21.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.tabLowerToolbar.SuspendLayout();
            this.mnFullScreenRight.SuspendLayout();
            this.pl4gonggu.SuspendLayout();
            this.mnSelcetCalibration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spExleft)).BeginInit();
            this.spExleft.Panel1.SuspendLayout();
            this.spExleft.Panel2.SuspendLayout();
            this.spExleft.SuspendLayout();
            this.plPage13.SuspendLayout();
            this.plPage17.SuspendLayout();
            this.plPage11.SuspendLayout();
            this.mnbtRighTop_tList.SuspendLayout();
            this.mneraser.SuspendLayout();
            this.mn9split.SuspendLayout();
            this.mn1ScreenRight.SuspendLayout();
            this.mnbtmnMenu1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // spEx1
            // 
            this.spEx1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.spEx1.Location = new System.Drawing.Point(1, 95);
            // 
            // spEx1.Panel1
            // 
            this.spEx1.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(22)))), ((int)(((byte)(22)))));
            this.spEx1.Panel1.Controls.Add(this.spExleft);
            this.spEx1.Panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            // 
            // spEx1.Panel2
            // 
            this.spEx1.Panel2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.spEx1.Size = new System.Drawing.Size(1398, 581);
            this.spEx1.SplitterDistance = MAX_PATH;
            this.spEx1.SplitterWidth = 8;
            this.spEx1.OnClickCollapseButtonEnd += new System.EventHandler(this.spEx1_OnClickCollapseButtonEnd);
            this.spEx1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spEx1_SplitterMoved);
            this.spEx1.LocationChanged += new System.EventHandler(this.spEx1_LocationChanged);
            this.spEx1.SizeChanged += new System.EventHandler(this.spEx1_SizeChanged);
            this.spEx1.Resize += new System.EventHandler(this.spEx1_Resize);
            // 
            // spEx3
            // 
            // 
            // spEx3.Panel1
            // 
            this.spEx3.Panel1.BackColor = System.Drawing.Color.Black;
            this.spEx3.Panel1.Controls.Add(this.tabVideoPage);
            this.spEx3.Panel1.Controls.Add(this.DocdrawTool);
            this.spEx3.Panel1.Controls.Add(this.btPrePictrue);
            this.spEx3.Panel1.Controls.Add(this.btNextPicture);
            this.spEx3.Panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.spEx3.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.spEx3_Panel1_Paint);
            this.spEx3.Panel1.Resize += new System.EventHandler(this.spEx3_Panel1_Resize);
            // 
            // spEx3.Panel2
            // 
            this.spEx3.Panel2.Controls.Add(this.panelEx2);
            this.spEx3.Panel2.Controls.Add(this.panelEx1);
            this.spEx3.Panel2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.spEx3.Panel2.Resize += new System.EventHandler(this.spEx3_Panel2_Resize);
            this.spEx3.Size = new System.Drawing.Size(1130, 581);
            this.spEx3.SplitterDistance = 826;
            this.spEx3.SplitterWidth = 8;
            this.spEx3.SizeChanged += new System.EventHandler(this.spEx3_SizeChanged);
            // 
            // spEx2
            // 
            this.spEx2.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.spEx2.Location = new System.Drawing.Point(251, 587);
            // 
            // spEx2.Panel1
            // 
            this.spEx2.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.spEx2.Panel1.Controls.Add(this.tabTool);
            this.spEx2.Size = new System.Drawing.Size(356, 0);
            this.spEx2.SplitterDistance = 133;
            this.spEx2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spEx2_SplitterMoved);
            this.spEx2.SizeChanged += new System.EventHandler(this.spEx2_SizeChanged);
            // 
            // pnTop
            // 
            this.pnTop.Controls.Add(this.mnGlobaSet);
            this.pnTop.Controls.Add(this.tabUpperToolbar);
            this.pnTop.Controls.Add(this.DoclistThumbnail);
            this.pnTop.Size = new System.Drawing.Size(1398, CR_INVALID_DATA);
            this.pnTop.Load += new System.EventHandler(this.pnTop_Load);
            // 
            // pnMainFlag
            // 
            this.pnMainFlag.Controls.Add(this.pictureBox1);
            this.pnMainFlag.Controls.Add(this.lbVideoToolsText);
            this.pnMainFlag.Size = new System.Drawing.Size(12, VERTRES);
            // 
            // tabBar
            // 
            this.tabBar.Location = new System.Drawing.Point(15, CR_INVALID_DATA);
            this.tabBar.SelectedIndex = 0;
            this.tabBar.Text = "1|2|3";
            // 
            // SkinFormLangSetting
            // 
            this.SkinFormLangSetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.SkinFormLangSetting.ImageRect = new System.Drawing.Rectangle(0, 0, 23, 30);
            this.SkinFormLangSetting.Location = new System.Drawing.Point(227, WM_RBUTTONUP);
            this.SkinFormLangSetting.Size = new System.Drawing.Size(23, 30);
            // 
            // button1
            // 
            this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button1.Location = new System.Drawing.Point(704, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(180, 26);
            this.button1.TabIndex = 19;
            this.button1.Text = "内部测试";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // mnListViewRight
            // 
            this.mnListViewRight.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnListViewRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnRightOpen,
            this.mnRightOpenPath,
            this.toolStripSeparator1,
            this.mnRightCut,
            this.mnRightCopy,
            this.mnRightPaste,
            this.toolStripSeparator2,
            this.mnRightDel,
            this.nmRightAllDel,
            this.mnRightRename,
            this.mnRightOCR,
            this.mnRightEmail,
            this.toolStripSeparator3,
			this.mnRightrefresh,
			this.toolStripSeparator4,
			this.mnSendFileToPhone});
            this.mnListViewRight.Name = "contextMenuStrip4";
            this.mnListViewRight.ShowImageMargin = false;
            this.mnListViewRight.Size = new System.Drawing.Size(128, 388);
            // 
            // mnRightOpen
            // 
            this.mnRightOpen.Name = "mnRightOpen";
            this.mnRightOpen.Size = new System.Drawing.Size(127, 30);
            this.mnRightOpen.Text = "打开";
            // 
            // mnRightOpenPath
            // 
            this.mnRightOpenPath.Name = "mnRightOpenPath";
            this.mnRightOpenPath.Size = new System.Drawing.Size(127, 30);
            this.mnRightOpenPath.Text = "打开目录";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
            // 
            // mnRightCut
            // 
            this.mnRightCut.Name = "mnRightCut";
            this.mnRightCut.Size = new System.Drawing.Size(127, 30);
            this.mnRightCut.Text = "剪切";
            // 
            // mnRightCopy
            // 
            this.mnRightCopy.Name = "mnRightCopy";
            this.mnRightCopy.Size = new System.Drawing.Size(127, 30);
            this.mnRightCopy.Text = "复制";
            // 
            // mnRightPaste
            // 
            this.mnRightPaste.Name = "mnRightPaste";
            this.mnRightPaste.Size = new System.Drawing.Size(127, 30);
            this.mnRightPaste.Text = "粘贴";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(124, 6);
            // 
            // mnRightDel
            // 
            this.mnRightDel.Name = "mnRightDel";
            this.mnRightDel.Size = new System.Drawing.Size(127, 30);
            this.mnRightDel.Text = "删除";
            // 
            // nmRightAllDel
            // 
            this.nmRightAllDel.Name = "nmRightAllDel";
            this.nmRightAllDel.Size = new System.Drawing.Size(127, 30);
            this.nmRightAllDel.Text = "一键删除";
            // 
            // mnRightRename
            // 
            this.mnRightRename.Name = "mnRightRename";
            this.mnRightRename.Size = new System.Drawing.Size(127, 30);
            this.mnRightRename.Text = "重命名";
            // 
            // mnRightOCR
            // 
            this.mnRightOCR.Name = "mnRightOCR";
            this.mnRightOCR.Size = new System.Drawing.Size(127, 30);
			// 
			// mnRightEmail
			// 
			this.mnRightEmail.Enabled = false;
			this.mnRightEmail.Name = "mnRightEmail";
			this.mnRightEmail.Size = new System.Drawing.Size(127, 30);
			this.mnRightEmail.Text = "Email";
			this.mnRightEmail.Visible = false;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(124, 6);
            // 
            // mnRightrefresh
            // 
            this.mnRightrefresh.Enabled = false;
            this.mnRightrefresh.Name = "mnRightrefresh";
            this.mnRightrefresh.Size = new System.Drawing.Size(127, 30);
            this.mnRightrefresh.Text = "刷新";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(124, 6);
            // 
            // mnSendFileToPhone
            // 
            this.mnSendFileToPhone.Name = "mnSendFileToPhone";
            this.mnSendFileToPhone.Size = new System.Drawing.Size(127, 30);
            this.mnSendFileToPhone.Visible = false;
            // 
            // tabUpperToolbar
            // 
            this.tabUpperToolbar.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabUpperToolbar.Controls.Add(this.tabPage20);
            this.tabUpperToolbar.Controls.Add(this.tabPage22);
            this.tabUpperToolbar.ItemSize = new System.Drawing.Size(0, 1);
            this.tabUpperToolbar.Location = new System.Drawing.Point(42, 1);
            this.tabUpperToolbar.Margin = new System.Windows.Forms.Padding(0);
            this.tabUpperToolbar.Multiline = true;
            this.tabUpperToolbar.Name = "tabUpperToolbar";
            this.tabUpperToolbar.Padding = new System.Drawing.Point(0, 0);
            this.tabUpperToolbar.SelectedIndex = 0;
            this.tabUpperToolbar.Size = new System.Drawing.Size(214, 35);
            this.tabUpperToolbar.TabIndex = 0;
            // 
            // tabPage20
            // 
            this.tabPage20.Controls.Add(this.objectTool);
            this.tabPage20.Location = new System.Drawing.Point(4, 5);
            this.tabPage20.Name = "tabPage20";
            this.tabPage20.Size = new System.Drawing.Size(206, 26);
            this.tabPage20.TabIndex = 0;
            this.tabPage20.Text = "tabPage0";
            this.tabPage20.UseVisualStyleBackColor = true;
            // 
            // objectTool
            // 
            this.objectTool.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.objectTool.Location = new System.Drawing.Point(1, 0);
            this.objectTool.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.objectTool.Name = "objectTool";
            this.objectTool.Size = new System.Drawing.Size(209, 26);
            this.objectTool.TabIndex = 0;
            // 
            // tabPage22
            // 
            this.tabPage22.Controls.Add(this.DocobjectTool);
            this.tabPage22.Location = new System.Drawing.Point(4, 5);
            this.tabPage22.Name = "tabPage22";
            this.tabPage22.Size = new System.Drawing.Size(206, 26);
            this.tabPage22.TabIndex = 1;
            this.tabPage22.Text = "tabPage1";
            this.tabPage22.UseVisualStyleBackColor = true;
            // 
            // DocobjectTool
            // 
            this.DocobjectTool.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.DocobjectTool.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.DocobjectTool.Location = new System.Drawing.Point(1, 0);
            this.DocobjectTool.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DocobjectTool.Name = "DocobjectTool";
            this.DocobjectTool.Size = new System.Drawing.Size(253, 26);
            this.DocobjectTool.TabIndex = 0;
            this.DocobjectTool.SelectedIndexChanged += new System.EventHandler(this.DocobjectTool_SelectedIndexChanged);
            // 
            // tabTool
            // 
            this.tabTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabTool.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabTool.Controls.Add(this.tabPage1);
            this.tabTool.Controls.Add(this.tabPage2);
            this.tabTool.ItemSize = new System.Drawing.Size(0, 1);
            this.tabTool.Location = new System.Drawing.Point(-2, 2);
            this.tabTool.Margin = new System.Windows.Forms.Padding(0);
            this.tabTool.Multiline = true;
            this.tabTool.Name = "tabTool";
            this.tabTool.Padding = new System.Drawing.Point(0, 0);
            this.tabTool.SelectedIndex = 0;
            this.tabTool.Size = new System.Drawing.Size(180, 0);
            this.tabTool.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.videoTool);
            this.tabPage1.Location = new System.Drawing.Point(4, 9);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(172, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // videoTool
            // 
            this.videoTool.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.videoTool.ForeColor = System.Drawing.Color.White;
            this.videoTool.Location = new System.Drawing.Point(0, 0);
            this.videoTool.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.videoTool.Name = "videoTool";
            this.videoTool.Size = new System.Drawing.Size(166, 641);
            this.videoTool.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 9);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(172, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // drawtoolPl
            // 
            this.drawtoolPl.Controls.Add(this.btPencil);
            this.drawtoolPl.Controls.Add(this.btzhixian);
            this.drawtoolPl.Controls.Add(this.btYingYuangbi);
            this.drawtoolPl.Controls.Add(this.btTRetLine);
			this.drawtoolPl.Controls.Add(this.btetRectangle);
			this.drawtoolPl.Controls.Add(this.btetEllipse);
            this.drawtoolPl.Controls.Add(this.btCorross);
			this.drawtoolPl.Controls.Add(this.btetConcentriCircles);
			this.drawtoolPl.Controls.Add(this.btetIsosceles_tri);
			this.drawtoolPl.Controls.Add(this.btSetFont);
			this.drawtoolPl.Controls.Add(this.btinsterFont);
			this.drawtoolPl.Location = new System.Drawing.Point(WM_CLOSE, 12);
            this.drawtoolPl.Name = "drawtoolPl";
            this.drawtoolPl.Size = new System.Drawing.Size(210, 85);
            this.drawtoolPl.TabIndex = 163;
            // 
            // btPencil
            // 
            this.btPencil.BackColor = System.Drawing.Color.Gray;
            this.btPencil.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btPencil.Exclusion = true;
            this.btPencil.ExclusionContainer = this.spEx3.Panel1;
            this.btPencil.ImageCur = ((System.Drawing.Image)(resources.GetObject("btPencil.ImageCur")));
            this.btPencil.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btPencil.ImageDefault")));
            this.btPencil.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btPencil.ImageDisable")));
            this.btPencil.ImageOver = ((System.Drawing.Image)(resources.GetObject("btPencil.ImageOver")));
            this.btPencil.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btPencil.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btPencil.ImageSelect")));
            this.btPencil.Location = new System.Drawing.Point(3, 2);
            this.btPencil.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btPencil.Name = "btPencil";
            this.btPencil.SelfLocking = true;
            this.btPencil.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btPencil.TabIndex = 119;
            this.btPencil.Text = "铅笔";
            // 
            // btzhixian
            // 
            this.btzhixian.BackColor = System.Drawing.Color.Gray;
            this.btzhixian.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btzhixian.Exclusion = true;
            this.btzhixian.ExclusionContainer = this.spEx3.Panel1;
            this.btzhixian.ImageCur = ((System.Drawing.Image)(resources.GetObject("btzhixian.ImageCur")));
            this.btzhixian.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btzhixian.ImageDefault")));
            this.btzhixian.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btzhixian.ImageDisable")));
            this.btzhixian.ImageOver = ((System.Drawing.Image)(resources.GetObject("btzhixian.ImageOver")));
            this.btzhixian.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btzhixian.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btzhixian.ImageSelect")));
            this.btzhixian.Location = new System.Drawing.Point(49, 2);
            this.btzhixian.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btzhixian.Name = "btzhixian";
            this.btzhixian.SelfLocking = true;
            this.btzhixian.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btzhixian.TabIndex = DESKTOPHORZRES;
            this.btzhixian.Text = "直线";
            // 
            // btYingYuangbi
            // 
            this.btYingYuangbi.BackColor = System.Drawing.Color.Gray;
            this.btYingYuangbi.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btYingYuangbi.Exclusion = true;
            this.btYingYuangbi.ExclusionContainer = this.spEx3.Panel1;
            this.btYingYuangbi.ImageCur = ((System.Drawing.Image)(resources.GetObject("btYingYuangbi.ImageCur")));
            this.btYingYuangbi.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btYingYuangbi.ImageDefault")));
            this.btYingYuangbi.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btYingYuangbi.ImageDisable")));
            this.btYingYuangbi.ImageOver = ((System.Drawing.Image)(resources.GetObject("btYingYuangbi.ImageOver")));
            this.btYingYuangbi.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btYingYuangbi.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btYingYuangbi.ImageSelect")));
            this.btYingYuangbi.Location = new System.Drawing.Point(95, 2);
            this.btYingYuangbi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btYingYuangbi.Name = "btYingYuangbi";
            this.btYingYuangbi.SelfLocking = true;
            this.btYingYuangbi.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btYingYuangbi.TabIndex = DESKTOPVERTRES;
            this.btYingYuangbi.Text = "荧光笔";
            // 
            // btTRetLine
            // 
            this.btTRetLine.BackColor = System.Drawing.Color.Gray;
            this.btTRetLine.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btTRetLine.Exclusion = true;
            this.btTRetLine.ExclusionContainer = this.spEx3.Panel1;
            this.btTRetLine.ImageCur = ((System.Drawing.Image)(resources.GetObject("btTRetLine.ImageCur")));
            this.btTRetLine.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btTRetLine.ImageDefault")));
            this.btTRetLine.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btTRetLine.ImageDisable")));
            this.btTRetLine.ImageOver = ((System.Drawing.Image)(resources.GetObject("btTRetLine.ImageOver")));
            this.btTRetLine.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btTRetLine.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btTRetLine.ImageSelect")));
            this.btTRetLine.Location = new System.Drawing.Point(141, 2);
            this.btTRetLine.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btTRetLine.Name = "btTRetLine";
            this.btTRetLine.SelfLocking = true;
            this.btTRetLine.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btTRetLine.TabIndex = 111;
            this.btTRetLine.Text = "测量";
            // 
            // btetRectangle
            // 
            this.btetRectangle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btetRectangle.Exclusion = true;
            this.btetRectangle.ExclusionContainer = this.spEx3.Panel1;
            this.btetRectangle.ImageCur = ((System.Drawing.Image)(resources.GetObject("btetRectangle.ImageCur")));
            this.btetRectangle.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btetRectangle.ImageDefault")));
            this.btetRectangle.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btetRectangle.ImageDisable")));
            this.btetRectangle.ImageOver = ((System.Drawing.Image)(resources.GetObject("btetRectangle.ImageOver")));
            this.btetRectangle.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btetRectangle.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btetRectangle.ImageSelect")));
            this.btetRectangle.Location = new System.Drawing.Point(3, 30);
            this.btetRectangle.Name = "btetRectangle";
            this.btetRectangle.SelfLocking = true;
            this.btetRectangle.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btetRectangle.TabIndex = 106;
            this.btetRectangle.Text = "矩形";
            // 
            // btetEllipse
            // 
            this.btetEllipse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btetEllipse.Exclusion = true;
            this.btetEllipse.ExclusionContainer = this.spEx3.Panel1;
            this.btetEllipse.ImageCur = ((System.Drawing.Image)(resources.GetObject("btetEllipse.ImageCur")));
            this.btetEllipse.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btetEllipse.ImageDefault")));
            this.btetEllipse.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btetEllipse.ImageDisable")));
            this.btetEllipse.ImageOver = ((System.Drawing.Image)(resources.GetObject("btetEllipse.ImageOver")));
            this.btetEllipse.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btetEllipse.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btetEllipse.ImageSelect")));
            this.btetEllipse.Location = new System.Drawing.Point(49, 30);
            this.btetEllipse.Name = "btetEllipse";
            this.btetEllipse.SelfLocking = true;
            this.btetEllipse.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btetEllipse.TabIndex = 104;
            this.btetEllipse.Text = "圆形";
            // 
            // btetConcentriCircles
            // 
            this.btetConcentriCircles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btetConcentriCircles.Exclusion = true;
            this.btetConcentriCircles.ExclusionContainer = this.spEx3.Panel1;
            this.btetConcentriCircles.ImageCur = ((System.Drawing.Image)(resources.GetObject("btetConcentriCircles.ImageCur")));
            this.btetConcentriCircles.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btetConcentriCircles.ImageDefault")));
            this.btetConcentriCircles.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btetConcentriCircles.ImageDisable")));
            this.btetConcentriCircles.ImageOver = ((System.Drawing.Image)(resources.GetObject("btetConcentriCircles.ImageOver")));
            this.btetConcentriCircles.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btetConcentriCircles.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btetConcentriCircles.ImageSelect")));
            this.btetConcentriCircles.Location = new System.Drawing.Point(95, 30);
            this.btetConcentriCircles.Name = "btetConcentriCircles";
            this.btetConcentriCircles.SelfLocking = true;
            this.btetConcentriCircles.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btetConcentriCircles.TabIndex = 105;
            this.btetConcentriCircles.Text = "空心圆";
            // 
            // btetIsosceles_tri
            // 
            this.btetIsosceles_tri.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btetIsosceles_tri.Exclusion = true;
            this.btetIsosceles_tri.ExclusionContainer = this.spEx3.Panel1;
            this.btetIsosceles_tri.ImageCur = ((System.Drawing.Image)(resources.GetObject("btetIsosceles_tri.ImageCur")));
            this.btetIsosceles_tri.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btetIsosceles_tri.ImageDefault")));
            this.btetIsosceles_tri.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btetIsosceles_tri.ImageDisable")));
            this.btetIsosceles_tri.ImageOver = ((System.Drawing.Image)(resources.GetObject("btetIsosceles_tri.ImageOver")));
            this.btetIsosceles_tri.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btetIsosceles_tri.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btetIsosceles_tri.ImageSelect")));
            this.btetIsosceles_tri.Location = new System.Drawing.Point(141, 30);
            this.btetIsosceles_tri.Name = "btetIsosceles_tri";
            this.btetIsosceles_tri.SelfLocking = true;
            this.btetIsosceles_tri.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btetIsosceles_tri.TabIndex = 103;
            this.btetIsosceles_tri.Text = "三角形";
            // 
            // btSetFont
            // 
            this.btSetFont.BackColor = System.Drawing.Color.Gray;
            this.btSetFont.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btSetFont.ExclusionContainer = this.drawtoolPl;
            this.btSetFont.ImageCur = ((System.Drawing.Image)(resources.GetObject("btSetFont.ImageCur")));
            this.btSetFont.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btSetFont.ImageDefault")));
            this.btSetFont.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btSetFont.ImageDisable")));
            this.btSetFont.ImageOver = ((System.Drawing.Image)(resources.GetObject("btSetFont.ImageOver")));
            this.btSetFont.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btSetFont.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btSetFont.ImageSelect")));
            this.btSetFont.Location = new System.Drawing.Point(3, 57);
            this.btSetFont.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btSetFont.Name = "btSetFont";
            this.btSetFont.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btSetFont.TabIndex = 108;
            this.btSetFont.Text = "测量";
            // 
            // btinsterFont
            // 
            this.btinsterFont.BackColor = System.Drawing.Color.Gray;
            this.btinsterFont.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btinsterFont.Exclusion = true;
            this.btinsterFont.ExclusionContainer = this.spEx3.Panel1;
            this.btinsterFont.ImageCur = ((System.Drawing.Image)(resources.GetObject("btinsterFont.ImageCur")));
            this.btinsterFont.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btinsterFont.ImageDefault")));
            this.btinsterFont.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btinsterFont.ImageDisable")));
            this.btinsterFont.ImageOver = ((System.Drawing.Image)(resources.GetObject("btinsterFont.ImageOver")));
            this.btinsterFont.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btinsterFont.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btinsterFont.ImageSelect")));
            this.btinsterFont.Location = new System.Drawing.Point(49, 57);
            this.btinsterFont.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btinsterFont.Name = "btinsterFont";
            this.btinsterFont.SelfLocking = true;
            this.btinsterFont.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btinsterFont.TabIndex = 108;
            this.btinsterFont.Text = "测量";
            // 
            // btCorross
            // 
            this.btCorross.BackColor = System.Drawing.Color.Gray;
            this.btCorross.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btCorross.ExclusionContainer = this.drawtoolPl;
            this.btCorross.ImageCur = ((System.Drawing.Image)(resources.GetObject("btCorross.ImageCur")));
            this.btCorross.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btCorross.ImageDefault")));
            this.btCorross.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btCorross.ImageDisable")));
            this.btCorross.ImageOver = ((System.Drawing.Image)(resources.GetObject("btCorross.ImageOver")));
            this.btCorross.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btCorross.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btCorross.ImageSelect")));
            this.btCorross.Location = new System.Drawing.Point(95, 57);
            this.btCorross.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btCorross.Name = "btCorross";
            this.btCorross.SelfLocking = true;
            this.btCorross.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btCorross.TabIndex = 108;
            this.btCorross.Text = "测量";
            // 
            // videoParam
            // 
            this.videoParam.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.videoParam.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.videoParam.Font = new System.Drawing.Font("宋体", 9F);
            this.videoParam.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.videoParam.Location = new System.Drawing.Point(24, 395);
            this.videoParam.Margin = new System.Windows.Forms.Padding(1);
            this.videoParam.Name = "videoParam";
            this.videoParam.Size = new System.Drawing.Size(232, 80);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
		}
	}
}
