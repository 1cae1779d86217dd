/*
 * Runs once the main form is first shown and brings the whole window to a working state. It
 * colours controls from the form's own colours, loads captions through oLang, and wires event
 * handlers with a remove-then-add pair so that repeating this code does not stack a second
 * subscription. It then hides and re-shows the form around the image-mode layout, starts InitSoft
 * on its own thread, and posts a loading overlay, a screenshot of the form, back to the UI thread.
 * Next it rescans cameras and opens the first USB camera for preview, opens two cameras, or falls
 * back to the booth view, returning early if the CameraSN check fails. After that it reads ini
 * settings, restarts the IP-camera watcher thread, fills the calibration list from the first video
 * window, and checks the camera work mode, applying a mode itself or showing a modal dialog.
 */
using System.Management;
using static csPublish.HHSDK;
using log4net;
using log4net.Appender;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using AForge.Controls;
using Veltetec.Connect;
using Veltetec.oComponent;
using Veltetec.tools;
using Veltetec.videoParam;
using Veltetec;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{	
		
		private void MainForm_Shown(object sender, EventArgs e)
		{
            // mStart and mEnd hold the current UTC time in whole milliseconds (ticks divided by
            // TicksPerMillisecond); both are reset to the latest reading at each checkpoint below.
            long mStart = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            long mEnd = mStart;
            this.Refresh();
            WindowStage = oComponent.WindowStage.Normal;
            this.WindowState = FormWindowState.Maximized;


            SetUILangle();
            // The colours below are copied from the form itself, so the panels, the splitter
            // halves and the device tree all follow whatever BackColor the form has at this point.
            isBlack_peanl.BackColor = this.BackColor;
            SplitterPanel spanel2 = spEx3.Panel2;
            SplitterPanel spanel1 = spEx3.Panel1;
            tabVideoScreen.BackColor = spanel1.BackColor = spanel2.BackColor = this.BackColor;
            spEx1.Panel1.BackColor = this.BackColor;
            SplitterPanel panel1 = tabVideoPage.Panel1;
            tabVideoPage.Panel2.BackColor = this.BackColor;
            panel1.BackColor = this.BackColor;
            // The device tree uses the shared frame.CurFont with white text on the form
            // background, and the panel that holds it (Panel1 of tabVideoPage) starts collapsed.
            treeDevices.Font = frame.CurFont;
            treeDevices.ForeColor = Color.White;
            treeDevices.BackColor = this.BackColor;
            tabVideoPage.Panel1Collapsed = true;
            TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            ckSetupMode.Text = oLang.oReadLangFromIni("AdSetForm", "Text_ckSetupMode");
            // CheckedChanged is detached while Checked is forced to false, so this reset made by
            // the code does not run ckSetupMode_Checked; the handler is attached again afterwards
            // and fires for user clicks.
            ckSetupMode.CheckedChanged -= ckSetupMode_Checked;
            ckSetupMode.Checked = false;
            ckSetupMode.CheckedChanged += ckSetupMode_Checked;
            this.Refresh();

            btAllCameraSetDefParm.BackColor = this.BackColor; btAllCameraSetDefParm.ForeColor = this.ForeColor;
            string oPathFind = "oTool.Resources.sizecheng.";
            // Removing a handler that is not attached does nothing, so each -=/+= pair in this
            // method leaves one subscription even if the code runs again. Several buttons here are
            // wired on MouseDown instead of Click, so they react on press rather than on release.
            btAllCameraSetDefParm.MouseDown -= btAllCameraSetDefParm_Click;
            btAllCameraSetDefParm.MouseDown += btAllCameraSetDefParm_Click;
            btAllCameraSetDefParm.Text = oLang.oReadLangFromIni("MainForm", "Text_btAllCameraSetDefParm");
            
            btInPutToStudet.MouseDown -= btInPutToStudet_Click;
            btInPutToStudet.MouseDown += btInPutToStudet_Click;
            // The other terminal controls of the same panel (MainForm.StudentTerminalRemoteControl.cs).
            btTo_Sdut_DiaoDin.Click += btTo_Sdut_DiaoDin_Click;
            btIsHandUpEnabled.Click += btIsHandUpEnabled_Click;
            btCloseAPPPowerOff.Click += btCloseAPPPowerOff_Click;
            btResetYiTeiJi.Click += btResetYiTeiJi_Click;
            btAPPRest.Click += btAPPRest_Click;
            btClearAPPUser.Click += btClearAPPUser_Click;
            btAPPsoftUp.Click += btAPPsoftUp_Click;
            btAPPOtherSoftSetup.Click += btAPPOtherSoftSetup_Click;
            btAppIntel.Click += btAppIntel_Click;
            btBlackScreen.Click += btBlackScreen_Click;
            btSdut_Camera_SnapShot.Click += btSdut_Camera_SnapShot_Click;
        
            btIsVideoParam.BackColor = this.BackColor;
            btIsVideoParam.ForeColor = this.ForeColor;
            btIsVideoParam.MouseDown -= btIsVideoParam_Click;
            btIsVideoParam.MouseDown += btIsVideoParam_Click;
            
            // The freeze-parameter icon takes its folder from SetIcoPath(2) while IsVideoParamAdj
            // is false and from SetIcoPath(3) otherwise. The file name is the same in both cases;
            // only the folder from SetIcoPath differs.
            if (AppSetZentatoId.Variables.IsVideoParamAdj == false)//冻结参数
            {
                oPathFind = SetIcoPath(2);
                btIsVideoParam.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(oPathFind + "冻结参数.png");
            }
            else//解冻参数
            {
                oPathFind = SetIcoPath(3);
                btIsVideoParam.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(oPathFind + "冻结参数.png");
            }


            //==教师机摄像头
            // 初始化右上角
            btTeacherCamera.isDrawText = true;
            // The teacher-camera button draws its own text, here the fixed caption "TC", and its
            // ToolTipEx is turned off. lbStudentName is only made visible when hudong_mode is 0,
            // but it is always sized to its text and kept in front.
            btTeacherCamera.Text = "TC";
            if (hudong_mode == 0)
                lbStudentName.Visible = true;
            
            lbStudentName.AutoSize = true;
            lbStudentName.BringToFront();
            
            btTeacherCamera.isDrawText = true;
            btTeacherCamera.IsToolTipEx_ = false;
            btTeacherCamera.Click -= btTeacherCamera_Click;
            btTeacherCamera.Click += btTeacherCamera_Click;
            btTeacherCamera.MouseLeave -= btTeacherCamera_MouseLeave;
            btTeacherCamera.MouseLeave += btTeacherCamera_MouseLeave;
            btTeacherCamera.MouseEnter -= btTeacherCamera_MouseEnter;
            btTeacherCamera.MouseEnter += btTeacherCamera_MouseEnter;

            //==相机列表
            btCameraList.Click -= btCameraList_Click;
            btCameraList.Click += btCameraList_Click;

            btVideoSetting.Click -= btVideoSetting_Click;
            btVideoSetting.Click += btVideoSetting_Click;

            btsystemsetting.Click -= btsystemsetting_Click;
            btsystemsetting.Click += btsystemsetting_Click;

            btMeause_t.Click -= btMeause_t_Click;
            btMeause_t.Click += btMeause_t_Click;
            btMeause_t.VisibleChanged -= btMeause_t_VisibleChanged;
            btMeause_t.VisibleChanged += btMeause_t_VisibleChanged;
            btDianPingDraw.Click -= btDianPingDraw_Click;
            btDianPingDraw.Click += btDianPingDraw_Click;
            // The menu renderers follow UI_mode: 0 gives the four menus MyMenuRender, and 1 gives
            // them MyMenuRenderColor1 and also runs setObuttomImage. Any other value leaves the
            // four menus with their existing renderers.
            if (UI_mode == 0)
            {
                mnbtRighTop_tList.Renderer = new MyMenuRender(); //设置菜单背景颜色
                mneraser.Renderer = new MyMenuRender();
                mn9split.Renderer = new MyMenuRender();
                mnbtmnMenu1.Renderer = new MyMenuRender();
            }
            else if (UI_mode == 1)
            {
                mnbtRighTop_tList.Renderer = new MyMenuRenderColor1(); //设置菜单背景颜色
                mneraser.Renderer = new MyMenuRenderColor1();
                mn9split.Renderer = new MyMenuRenderColor1();
                mnbtmnMenu1.Renderer = new MyMenuRenderColor1();
                setObuttomImage();
            }

            btSpit9Screen.Click -= btSpit9Screen_Click;
            btSpit9Screen.Click += btSpit9Screen_Click;
            setObuttomVoid();

            btMuliChannel.Click -= btMuliChannel_Click;
            btMuliChannel.Click += btMuliChannel_Click;
            btColorMuliChannel.Click -= btColorMuliChannel_Click;
            btColorMuliChannel.Click += btColorMuliChannel_Click;

            btDel.Click -= btDel_Click;
            btDel.Click += btDel_Click;



            // Delobj and eraser reuse the measure-form delete handler and the eraser handler of
            // the full-screen drawing toolbar.
            Delobj.Click -= measureformbtDelobj_Click;
            Delobj.Click += measureformbtDelobj_Click;
            eraser.Click -= DocfulldrawTool2Bteraser_Click;
            eraser.Click += DocfulldrawTool2Bteraser_Click;
            btDel.ForeColor = this.ForeColor;
            btDel.BackColor = this.BackColor;

            btHelp.BackColor = this.BackColor;
            // btHelp and btlayoutForm get handlers and captions but start hidden, so they only
            // appear when other code sets Visible.
            btHelp.Visible = false;
            btHelp.Click -= FormMenumnHelp_Click;
            btHelp.Click += FormMenumnHelp_Click;
            btHelp.Text = oLang.oReadLangFromIni("MainForm", "Text_btHelp");


            btFileManageForm.BackColor = this.BackColor;
            btFileManageForm.Click -= btFileManageForm_Click;
            btFileManageForm.Click += btFileManageForm_Click;
            btFileManageForm.MouseLeave -= btFileManageForm_MouseLeave;
            btFileManageForm.MouseLeave += btFileManageForm_MouseLeave;
            btFileManageForm.MouseEnter -= btFileManageForm_MouseEnter;
            btFileManageForm.MouseEnter += btFileManageForm_MouseEnter;

            btSelectIPcam.Click -= btSelectIPcam_Click;
            btSelectIPcam.Click += btSelectIPcam_Click;
            btSelectIPcam.MouseLeave -= btSelectIPcam_MouseLeave;
            btSelectIPcam.MouseLeave += btSelectIPcam_MouseLeave;
            btSelectIPcam.MouseEnter -= btSelectIPcam_MouseEnter;
            btSelectIPcam.MouseEnter += btSelectIPcam_MouseEnter;

            btlayoutForm.Visible = false;
            btlayoutForm.BackColor = this.BackColor;
            btlayoutForm.ForeColor = this.ForeColor;
            btlayoutForm.Click -= btlayoutForm_Click;
            btlayoutForm.Click += btlayoutForm_Click;
            btlayoutForm.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_ShowLayoutform");


            btMsg_Ask.BackColor = this.BackColor;
            btMsg_Ask.ForeColor = this.ForeColor;
            btMsg_Ask.MouseDown -= btMsg_Ask_Click;
            btMsg_Ask.MouseDown += btMsg_Ask_Click;
            btMsg_Ask.Text = oLang.oReadLangFromIni("MainForm", "Text_btMsg_Ask");

            // The five report buttons (PDF, print, Word, Excel, email) take their captions from
            // the MainForm section of the language ini, and each goes to its own save or send
            // handler.
            PDF_save.Click -= btPDF_save__Click;
            PDF_save.Click += btPDF_save__Click;
            PDF_save.Text = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf"); //"PDF";

            PrintImage.Click -= btPrintImage_Click;
            PrintImage.Click += btPrintImage_Click;
            PrintImage.Text = oLang.oReadLangFromIni("MainForm", "Text_btPrintImage");
            ReportWord.Click -= btSaveAsWord_Click;
            ReportWord.Click += btSaveAsWord_Click;
            ReportWord.Text = oLang.oReadLangFromIni("MainForm", "Text_btReportWord"); //"Word";

            ReportExecl.Click -= btSaveAsExcel_Click;
            ReportExecl.Click += btSaveAsExcel_Click;
            ReportExecl.Text = oLang.oReadLangFromIni("MainForm", "Text_btReportExecl");
            
            ReportEmail.Click -= btReportEmail_Click;
            ReportEmail.Click += btReportEmail_Click;
            ReportEmail.Text = oLang.oReadLangFromIni("MainForm", "Text_btReportEmail");
            

            btPush.BackColor = this.BackColor;
            btPush.Click -= btPush_Click;
            btPush.Click += btPush_Click;
            btPush.MouseEnter -= btPush_MouseEnter;
            btPush.MouseEnter += btPush_MouseEnter;
            btPush.MouseLeave -= btPush_MouseLeave;
            btPush.MouseLeave += btPush_MouseLeave;
            btPush.Text = oLang.oReadLangFromIni("MainForm", "Text_btPush");

            btPull.BackColor = this.BackColor;
            btPull.Click -= btPull_Click;
            btPull.Click += btPull_Click;
            btPull.MouseEnter -= btPull_MouseEnter;
            btPull.MouseEnter += btPull_MouseEnter;
            btPull.MouseLeave -= btPull_MouseLeave;
            btPull.MouseLeave += btPull_MouseLeave;
            btPull.Text = oLang.oReadLangFromIni("MainForm", "Text_btPull");

            btShow.BackColor = this.BackColor;
            btShow.Click -= btShow_Click;
            btShow.Click += btShow_Click;
            btShow.Text = oLang.oReadLangFromIni("MainForm", "Text_btShow");

            btCamera.BackColor = this.BackColor;
            btCamera.Click -= btCamera_Click;
            btCamera.Click += btCamera_Click;
            btCamera.Text = oLang.oReadLangFromIni("MainForm", "Text_btCamera");

            // The camera's toolbar and its picture-parameter page (btSnapShot_Click detaches and
            // btSnapShot_void re-attaches the toolbar's handlers around each snapshot).
            btSnapshot.Click -= btSnapShot_Click;
            btSnapshot.Click += btSnapShot_Click;
            btContinueSnap.Click -= btContinueSnap_Click;
            btContinueSnap.Click += btContinueSnap_Click;
            btRecord.Click -= BtRecord_Click;
            btRecord.Click += BtRecord_Click;
            btRecordScreen.Click -= btRecordScreen_Click;
            btRecordScreen.Click += btRecordScreen_Click;
            btPrintScreen.Click -= btPrintScrenn_Click;
            btPrintScreen.Click += btPrintScrenn_Click;
            btqiaozhinsheng.Click -= btqiaozhinsheng_Click;
            btqiaozhinsheng.Click += btqiaozhinsheng_Click;
            btautoqiaozhinsheng.Click -= btautoqiaozhinsheng_Click;
            btautoqiaozhinsheng.Click += btautoqiaozhinsheng_Click;
            btpinjin.Click -= btpinjin_Click;
            btpinjin.Click += btpinjin_Click;
            btpinjinAuto.Click -= btpinjie_Click;
            btpinjinAuto.Click += btpinjie_Click;
            btqeiqi.Click -= btqeiqi_Click;
            btqeiqi.Click += btqeiqi_Click;
            // The export, import and default buttons inside videoParam are routed to MainForm
            // methods here.
            videoParam.btOutPutPam.Click -= videoParam_btOutPutPam_Click;
            videoParam.btOutPutPam.Click += videoParam_btOutPutPam_Click;
            videoParam.btInputParm.Click -= videoParam_btInputParm_Click;
            videoParam.btInputParm.Click += videoParam_btInputParm_Click;
            videoParam.btDefaultVideoParma.Click -= videoParam_btDefaultVideoParma_Click;
            videoParam.btDefaultVideoParma.Click += videoParam_btDefaultVideoParma_Click;


            //按钮
            btUndo.BackColor = this.BackColor;
            btRedo.BackColor = this.BackColor;
            btDrag.BackColor = this.BackColor;
            btefModifyReSize.BackColor = this.BackColor;
            btPencil.BackColor = this.BackColor;
            btsave.BackColor = this.BackColor;
            btsave.ForeColor = this.ForeColor;

            btReCamera.BackColor = this.BackColor;
            btReCamera.ForeColor = this.ForeColor;
            // btReCamera goes to the lower toolbar's APC handler on MouseDown, not to a handler of
            // its own.
            btReCamera.MouseDown -= DoctheLowerToolbarbtAPC_Click;
            btReCamera.MouseDown += DoctheLowerToolbarbtAPC_Click;
            btReCamera.Text = oLang.oReadLangFromIni("MainForm", "Text_btReCamera");


            btzhixian.BackColor = this.BackColor;
            btYingYuangbi.BackColor = this.BackColor;
            btinsterFont.BackColor = this.BackColor;
            btTRetLine.BackColor = this.BackColor;
            btSetFont.ForeColor = this.ForeColor;
            btSetFont.BackColor = this.BackColor;
            btSetFont.MouseDown -= btSetFont_Click;
            btSetFont.MouseDown += btSetFont_Click;
            btSetFont.MouseEnter -= btSetFont_MouseEnter;
            btSetFont.MouseEnter += btSetFont_MouseEnter;
            btSetFont.MouseLeave -= btSetFont_MouseLeave;
            btSetFont.MouseLeave += btSetFont_MouseLeave;
            btinsterFont.MouseDown -= DocshapeformbtinsterFont_Click;
            btinsterFont.MouseDown += DocshapeformbtinsterFont_Click;

            btCorross.MouseDown -= btCorross_Click;
            btCorross.MouseDown += btCorross_Click;


            // UI_mode also decides what four toolbar buttons do. In mode 0 they go to
            // btRighTop_tList_Click, FormMenubtDesktop_Click, FormMenumnFileSaveSetUp_Click and
            // btDownloadHelp_Click. In mode 1 btRighTop_tList shares btSnapShot_Click,
            // btDianPingNew shares BtRecord_Click, and btSetting and btDownloadHelp both go to
            // BtVideoParamFrom_Click. Any other mode wires none of them.
            if (UI_mode == 0)
            {
                btRighTop_tList.Click -= btRighTop_tList_Click;
                btRighTop_tList.Click += btRighTop_tList_Click;
                btDianPingNew.MouseDown -= FormMenubtDesktop_Click;
                btDianPingNew.MouseDown += FormMenubtDesktop_Click;

                btSetting.BackColor = this.BackColor;
                btSetting.Click -= FormMenumnFileSaveSetUp_Click;
                btSetting.Click += FormMenumnFileSaveSetUp_Click;
                btSetting.MouseLeave -= btSetting_MouseLeave;
                btSetting.MouseLeave += btSetting_MouseLeave;
                btSetting.MouseEnter -= btSetting_MouseEnter;
                btSetting.MouseEnter += btSetting_MouseEnter;


                btDownloadHelp.BackColor = this.BackColor;
                btDownloadHelp.Click -= btDownloadHelp_Click;
                btDownloadHelp.Click += btDownloadHelp_Click;
            }
            else if (UI_mode == 1)
            {
                btRighTop_tList.Click -= btSnapShot_Click;
                btRighTop_tList.Click += btSnapShot_Click;

                btDianPingNew.MouseDown -= BtRecord_Click;
                btDianPingNew.MouseDown += BtRecord_Click;
                btSetting.BackColor = this.BackColor;
                btSetting.Click -= BtVideoParamFrom_Click;
                btSetting.Click += BtVideoParamFrom_Click;
                btSetting.MouseLeave -= btSetting_MouseLeave;
                btSetting.MouseLeave += btSetting_MouseLeave;
                btSetting.MouseEnter -= btSetting_MouseEnter;
                btSetting.MouseEnter += btSetting_MouseEnter;


                btDownloadHelp.BackColor = this.BackColor;
                btDownloadHelp.Click -= BtVideoParamFrom_Click;
                btDownloadHelp.Click += BtVideoParamFrom_Click;
            }
            DoctheLowerToolbar.bt180.Text = oLang.oReadLangFromIni("MainForm", "Text_bt180");

            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            mStart = mEnd;
            // The skin box is hidden and mainformIsshow is started here, while the rest of
            // start-up is still running.
            this.ShowSkinBox = false;
            mainformIsshow.Start();

            this.Refresh();
            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            mStart = mEnd;

            // The form stays invisible while the first entry of each of the four colour tables is
            // set to opaque blue (ARGB 255,0,0,255) and while SetIsImageMode_1 runs, so the
            // layouts in between are not painted on screen.
            this.Visible = false;

            frame.BoothColorValue[0] = Color.FromArgb(255, 0, 0, 255);
            frame.BoothFullScreenColorValue[0] = Color.FromArgb(255, 0, 0, 255);
            frame.DocColorValue[0] = Color.FromArgb(255, 0, 0, 255);
            frame.DocFullScreenColorValue[0] = Color.FromArgb(255, 0, 0, 255);

            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            mStart = mEnd;
            // startmode is read from the StartMode key of
            // <SettingIniFilePath>\setting\app\<ProductName>.ini. The later ini reads use the same
            // folder but build the file name from frame_AppProductName.
            string startmode = oLang.oReadStringFromIni("StartMode", "StartMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + System.Windows.Forms.Application.ProductName.ToString() + ".ini");


            this.Visible = false;
            SetIsImageMode_1();
            this.Visible = true;
            // Application.DoEvents handles pending window messages here so the re-shown form can
            // paint; the Visible assignment after it repeats the one before.
            Application.DoEvents();
            this.Visible = true;


            // OpoenPeanlSSS is undocked and hidden, so it no longer stretches over part of the
            // layout.
            OpoenPeanlSSS.Dock = DockStyle.None;
            OpoenPeanlSSS.Visible = false;

            this.Refresh();

            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            mStart = mEnd;

            // InitVariable runs on the UI thread before InitSoft starts on a new thread. That
            // thread is not marked as background, so it keeps the process alive until InitSoft
            // returns.
            InitVariable();
            Delay(1);
            this.TopMost = false;
            this.BringToFront();
            Thread mThread = new Thread(InitSoft);
            mThread.Priority = ThreadPriority.Normal;
            mThread.Start();


            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            mStart = mEnd;

            // BeginInvoke queues this block on the UI thread instead of running it now. Because
            // the method later calls Application.DoEvents, the block can run during that call,
            // before the camera scan. It starts tmClose, whose Elapsed event fires every second on
            // a thread-pool thread, then covers the form with a still picture of itself.
            this.BeginInvoke(new Action(() =>
            {
                tmClose = new System.Timers.Timer(1000);
                tmClose.Elapsed += TmClose_Elapsed;
                tmClose.Start();
                // After a 150 ms Delay, picLoading is placed at (0,0) with the form's size and
                // brought to the front, so the screenshot taken next becomes an image over the
                // whole form.
                Delay(150);
                picLoading.Location = new Point(0, 0);
                picLoading.Size = this.Size;
                picLoading.BringToFront();
                //截图
                Size newSize = this.Size;
                // The capture starts at the client-area origin in screen coordinates and uses the
                // form's full Size. For example, a 1920x1080 form whose client area begins at
                // screen point (0,30) copies pixels from (0,30) to (1920,1110) into the bitmap.
                Point p = this.PointToScreen(Point.Empty);
                Rectangle srcRect = new Rectangle(p.X, p.Y, newSize.Width, newSize.Height);
                Bitmap bt = new Bitmap(srcRect.Width, srcRect.Height);
                Graphics gs = Graphics.FromImage(bt);
                gs.CopyFromScreen(srcRect.Location, Point.Empty, srcRect.Size);
                picLoading.Image = bt;
                picLoading.Visible = true;

                // Any open child form is closed through IMyChildForm.Iclose while the loading
                // picture is up.
                if (Generics.CurrentChildForm != null)
                {
                    (Generics.CurrentChildForm as IMyChildForm).Iclose();
                }

            }));

            // In image mode 2 the splitter sits at the form width minus spExleft minus 315. A
            // 1920-wide form with a 60-wide spExleft gives 1545, and
            // befor_Collapse_SplitterDistance then stores spEx3.Width minus 1545.
            if (IsImageMode == 2)
            {
                spEx3.SplitterDistance = this.Width - spExleft.Width - 315;
                spEx3.befor_Collapse_SplitterDistance = spEx3.Width - spEx3.SplitterDistance;
                // With UI_mode 1, TabPicMes fills panelEx2 and both tab buttons are hidden.
                if (UI_mode == 1)
                {
                    TabPicMes.Location = new Point(0, 0);
                    TabPicMes.Size = new Size(panelEx2.Width, panelEx2.Height);
                    btTabPicMes_2.Visible = btTabPicMes_1.Visible = false;

                }
                else if (UI_mode == 0)
                {

                    // With UI_mode 0, TabPicMes leaves one button height free at the bottom, where
                    // the two buttons sit side by side at half width. A 400x600 panel with 30-high
                    // buttons gives TabPicMes 400x570, with buttons at (0,570) and (200,570), each
                    // 200 wide.
                    TabPicMes.Location = new Point(0, 0);
                    TabPicMes.Size = new Size(panelEx2.Width, panelEx2.Height - btTabPicMes_1.Height);

                    btTabPicMes_1.Location = new Point(0, TabPicMes.Location.Y + TabPicMes.Height);
                    btTabPicMes_1.Width = panelEx2.Width / 2;
                    btTabPicMes_2.Location = new Point(btTabPicMes_1.Location.X + btTabPicMes_1.Width, btTabPicMes_1.Location.Y);
                    btTabPicMes_2.Width = btTabPicMes_1.Width;

                }
            }
            else if (IsImageMode == 1)
            {
                // Image mode 1 keeps the current SplitterDistance and only records spEx3.Width
                // minus it; other modes change neither value.
                spEx3.befor_Collapse_SplitterDistance = spEx3.Width - spEx3.SplitterDistance;


            }

            Application.DoEvents();
            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            mStart = mEnd;

            //扫描加载
            RefreshCamInfoList("");
            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
            mStart = mEnd;

            // mListCamsInfo, as left by the RefreshCamInfoList rescan above, picks the path. With
            // no camera the booth view opens and AutoApcConinte runs. Otherwise IsTwoCameraVoid
            // chooses between the two-camera start and opening only the first listed camera.
            if (mListCamsInfo.Count > 0)
            {
                if (IsTwoCameraVoid())
                {
                    // In the two-camera start the booth view is entered first, and after a
                    // two-second DelaySeconds wait OpenTwoCamera is called. None of the
                    // single-camera set-up below runs in this case.
                    FormMenubtBooth_Click(null, null);
                    DelaySeconds(2);
                    OpenTwoCamera(77777);
                }
                else
                {
                    mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                    mStart = mEnd;
                    //自动打开第一相机
                    selectedCam = new oUvc(mListCamsInfo[0].DevPtr, mListCamsInfo[0].ComReadDeviceName);
                    selectedCam.str_displayName = selectedCam.DisplayName;
                    OpenCam(selectedCam, wnds.VideoSourPlayerlist[0].ClientRectangle, "");

                    // Set-up continues only when OpenCam left the camera open but not yet
                    // streaming (Open and Stoping). In any other state the method goes straight on
                    // to the gamma and booth steps.
                    if (selectedCam.OpenStatus == OpenStatus.Open && selectedCam.VideoStatus == VideoStatus.Stoping)
                    {
                        cbPreRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;
                        cbPreRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;

                        GetWordMode_VideoParm_Def(); //<============先生成


                        // CameraSN is read from the opened camera and passed to IsCheckSN_allow.
                        // If that returns false, start-up stops here: the loading picture is
                        // hidden, an open child form is closed and TopMost cleared, and the method
                        // returns without parameter threads, settings, calibration or the
                        // work-mode check.
                        CameraSN = Get_SN();

                        bool ret = IsCheckSN_allow(CameraSN);
                        if (ret == false)
                        {
                            picLoading.Visible = false;
                            if (Generics.CurrentChildForm != null)
                            {
                                (Generics.CurrentChildForm as IMyChildForm).Iclose();

                                this.TopMost = false;
                            }
                            return;
                        }


                        mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                        mStart = mEnd;
                        //直接预览
                        selectedCam.MultiThreadPreview = true;
                        // The camera is switched to Previewing with MultiThreadPreview on and gets
                        // the first player's window handle as HwndParent. That player and
                        // videoPageAdj are then brought to the front.
                        selectedCam.VideoStatus = VideoStatus.Previewing;
                        selectedPanel = wnds.VideoSourPlayerlist[0];
                        selectedCam.HwndParent = selectedPanel.Handle;
                        wnds.VideoSourPlayerlist[0].BringToFront();
                        mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                        mStart = mEnd;

                        videoPageAdj.BringToFront();
                        videoPageAdj.Visible = true;
                        // For exposure types 0x2000 and 0x55 the method waits one second and then
                        // sends ExpTimeStr through SetUSBGOP; other types skip this step.
                        if (videoParam.TeExposure.Exptype == 0x2000 || videoParam.TeExposure.Exptype == 0X55)
                        {
                            DelaySeconds(1);
                            SetUSBGOP(videoParam.TeExposure.ExpTimeStr, selectedCam);
                        }

                        if (Is_OpenCam_MJPG_To_H264)  //如果是在相机列表设置过H264 则需要预先在ini写入 
                        {
                            Delay(500);
                            // The flag is cleared at once, so the H264 switch happens only on this
                            // start. Setting cbPreRes.SelectedItem while StopSyncDevice is true
                            // fires CbPreviewRes_SelectedIndexChanged, attached just above. The
                            // camera is then re-attached to the first player and set to
                            // Previewing, and the format is written to [USBCamera] PreviewFormat
                            // in the app ini.
                            Is_OpenCam_MJPG_To_H264 = false;
                            selectedCam.PreviewFormat = "H264";
                            selectedCam.StopSyncDevice = true;
                            cbPreRes.SelectedItem = selectedCam.PreviewRes;
                            selectedCam.StopSyncDevice = false;
                            selectedPanel = wnds.VideoSourPlayerlist[0];
                            selectedCam.HwndParent = selectedPanel.Handle;
                            selectedCam.VideoStatus = VideoStatus.Previewing;


                            //第一次选择 和写入ini
                            oLang.WritePrivateProfileString("USBCamera", "PreviewFormat", selectedCam.PreviewFormat.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

                            mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                            mStart = mEnd;
                        }


                        // GetINIDaat_WriteUsbCamera runs after the optional H264 write, and
                        // Ge_VideoParm_Val_and_QDCodeToUI follows it, so both see the final
                        // preview format.
                        GetINIDaat_WriteUsbCamera();
                        mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                        mStart = mEnd;
                        //正式相机成功根据配置文件生成对应的值

                        Ge_VideoParm_Val_and_QDCodeToUI();


                        mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                        mStart = mEnd;

                        // Zoom set-up needs a selected preview resolution. ReadResToInt parses
                        // selectedCam.PreviewRes into ddMainWidth and ddMainHeight by reference,
                        // and these become the avInfo frame size.
                        if (cbPreRes.SelectedItem != null)
                        {
                            ReadResToInt(selectedCam.PreviewRes.ToString(), ref ddMainWidth, ref ddMainHeight);
                            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
                            avInfo.nVideoWidth = ddMainWidth;
                            avInfo.nVideoHeight = ddMainHeight;


                            // IsOpenImage is true only during the mn1ScreenSetWindowMode call.
                            // That call returns the first window's zoom from its ZoomMode and the
                            // frame size, and receives pWndPoint and pWndSize by reference.
                            IsOpenImage = true;
                            Point pWndPoint = new Point(0, 0);
                            Size pWndSize = new System.Drawing.Size(0, 0);
                            videoInfo[0].ZoomValue = mn1ScreenSetWindowMode(videoInfo[0].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, 1, ref pWndPoint, ref pWndSize);
                            IsOpenImage = false;
                            // With a single screen, the lower-toolbar zoom slider is limited to
                            // 5..200 and set to that zoom while TrackValueChaned is detached, so
                            // DocTezoom_ValueChaned does not run for this value. In UI_mode 1,
                            // trackZoom copies the same range and value the same way.
                            if (wnds.ScreenNumber == 1)
                            {
                                DoctheLowerToolbar.Tezoom.Max = 200;
                                DoctheLowerToolbar.Tezoom.Min = 5;
                                DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;
                                DoctheLowerToolbar.Tezoom.Value = videoInfo[0].ZoomValue;
                                DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;

                                videoInfo[0].avInfo = avInfo;
                                if (UI_mode == 1)
                                {
                                    trackZoom.TrackValueChaned -= trackZoom_TrackValueChaned;
                                    trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                                    trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                                    trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                                    trackZoom.TrackValueChaned += trackZoom_TrackValueChaned;
                                }
                                IPCam_MultipleScreen_OneScreen_Size();
                            }
                            // videoInfo[0] then describes the first window: the frame size, an
                            // empty channel info, no channel handle (IntPtr.Zero) and window index
                            // 0.
                            videoInfo[0].avInfo = avInfo;
                            videoInfo[0].chInfo = chInfo;
                            videoInfo[0].handleChannel = IntPtr.Zero;
                            videoInfo[0].wndIndex = 0;

                        }
                    }
                    mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                    mStart = mEnd;
                    // On is_wx32 with a camera selected, the current Gamma value is read and,
                    // after a one-second wait, written back unchanged. The value -1 marks that
                    // nothing was read.
                    int int_gamaVal = -1;
                    if (is_wx32 && selectedCam != null)
                        int_gamaVal = selectedCam.Gamma.Val;

                    if (is_wx32 && selectedCam != null && (int_gamaVal != -1))
                    {
                        DelaySeconds(1);
                        selectedCam.Gamma.Val = int_gamaVal;
                    }


                    // Unless start-up returned above, every single-camera start enters the booth
                    // view here, whether or not the preview set-up ran. btVideoSetting is disabled
                    // after it.
                    FormMenubtBooth_Click(null, null); //进入实物展台


                    mEnd = DateTimeOffset.UtcNow.UtcTicks / TimeSpan.TicksPerMillisecond;
                    mStart = mEnd;
                    this.btVideoSetting.Enabled = false;
                    // The two USBCamera1200 worker threads are created only while their fields are
                    // still null and a camera is selected. As background threads they end with the
                    // process.
                    if ((USBCamera1200_GetVideoParam_oThread == null) && (selectedCam != null))
                    {
                        USBCamera1200_GetVideoParam_oThread = new Thread(USBCamera1200_GetVideoParam_void);
                        USBCamera1200_GetVideoParam_oThread.IsBackground = true;
                        USBCamera1200_GetVideoParam_oThread.Start();
                    }

                    if ((USBCamera1200_ImageOK_oThread == null) && (selectedCam != null))
                    {
                        USBCamera1200_ImageOK_oThread = new Thread(USBCamera1200_ImageOK_void);
                        USBCamera1200_ImageOK_oThread.IsBackground = true;
                        USBCamera1200_ImageOK_oThread.Start();
                    }



                }
            }
            else
            {
                // When no camera is found, the booth view opens and AutoApcConinte runs in place
                // of any USB camera set-up.
                FormMenubtBooth_Click(null, null); //进入实物展台
                AutoApcConinte();
            }



            // FormMenu and fulltoolform are repainted only if they exist and are not disposed.
            if (FormMenu != null)
            {
                if (!FormMenu.IsDisposed)
                {
                    FormMenu.Refresh();
                }
            }

            if (fulltoolform != null)
            {
                if (!fulltoolform.IsDisposed)
                {
                    fulltoolform.Refresh();
                }
            }

            InitloadDoc();  //<- 初始化打文档的参数。真正打开摄像头在 InitloadDoc 里自己考虑的。

            // IsSoftRunOK.bin is created empty, or truncated if it exists, in the settings folder
            // unless WifiMode is "1" with a non-empty WifiAPcAutoConSSID. File.Create returns an
            // open stream, hence the Close. Any exception here is swallowed so start-up goes on.
            try //兼容指令
            {
                if (frame.WifiMode != "1")
                {
                    System.IO.File.Create(AppSetZentatoId.Variables.SettingIniFilePath + "\\IsSoftRunOK.bin").Close();
                }
                if (frame.WifiMode == "1" && frame.WifiAPcAutoConSSID == "")
                {
                    System.IO.File.Create(AppSetZentatoId.Variables.SettingIniFilePath + "\\IsSoftRunOK.bin").Close();
                }
            }
            catch (Exception E)
            {
            }


            // All drawing-tool buttons get white text on the form background. Below, undo, redo,
            // save, open and the line-width items are wired on Click, and the other tools on
            // MouseDown.
            btPencil.ForeColor = btPencil.ForeColor = btDrag.ForeColor = btsave.ForeColor = btYingYuangbi.ForeColor = btzhixian.ForeColor = btTRetLine.ForeColor = btefModifyReSize.ForeColor = btinsterFont.ForeColor = btUndo.ForeColor = btRedo.ForeColor = btetRectangle.ForeColor = btetConcentriCircles.ForeColor = btetEllipse.ForeColor = btetIsosceles_tri.ForeColor = Color.White;
            btPencil.BackColor = btPencil.BackColor = btDrag.BackColor = btsave.BackColor = btYingYuangbi.BackColor = btzhixian.BackColor = btTRetLine.BackColor = btefModifyReSize.BackColor = btinsterFont.BackColor = btUndo.BackColor = btRedo.BackColor = btetRectangle.BackColor = btetConcentriCircles.BackColor = btetEllipse.BackColor = btetIsosceles_tri.BackColor = this.BackColor;
            btUndo.Click -= DocfulldrawTool2BtUndo_Click;
            btUndo.Click += DocfulldrawTool2BtUndo_Click;
            btRedo.Click -= DocfulldrawTool2BtRedo_Click;
            btRedo.Click += DocfulldrawTool2BtRedo_Click;

            btPencil.MouseDown -= DocfulldrawTool2BtPencil_Click;
            btPencil.MouseDown += DocfulldrawTool2BtPencil_Click;

            btTRetLine.MouseDown -= DocfulldrawTool2BtTRetLine_Click;
            btTRetLine.MouseDown += DocfulldrawTool2BtTRetLine_Click;

            btefModifyReSize.MouseDown -= DocfulldrawTool2BtefModifyReSize_Click;
            btefModifyReSize.MouseDown += DocfulldrawTool2BtefModifyReSize_Click;

            btYingYuangbi.MouseDown -= DocfulldrawTool2BtYingYuangbi_Click;
            btYingYuangbi.MouseDown += DocfulldrawTool2BtYingYuangbi_Click;

            btzhixian.MouseDown -= DocfulldrawTool2Btzhixian_Click;
            btzhixian.MouseDown += DocfulldrawTool2Btzhixian_Click;

            btetRectangle.MouseDown -= DocshapeformbtetRectangle_Click;
            btetRectangle.MouseDown += DocshapeformbtetRectangle_Click;

            btetConcentriCircles.MouseDown -= DocshapeformbtetConcentriCircles_Click;
            btetConcentriCircles.MouseDown += DocshapeformbtetConcentriCircles_Click;

            btetEllipse.MouseDown -= DocshapeformbtetEllipse_Click;
            btetEllipse.MouseDown += DocshapeformbtetEllipse_Click;

            btetIsosceles_tri.MouseDown -= DocshapeformbtetIsosceles_tri_Click;
            btetIsosceles_tri.MouseDown += DocshapeformbtetIsosceles_tri_Click;

            mnlinewidth.Click -= Docmnlinewidth_Click;
            mnlinewidth.Click += Docmnlinewidth_Click;

            linewidth1.Click -= Doclinewidth1_Click;
            linewidth1.Click += Doclinewidth1_Click;

            linewidth2.Click -= Doclinewidth2_Click;
            linewidth2.Click += Doclinewidth2_Click;

            linewidth3.Click -= Doclinewidth3_Click;
            linewidth3.Click += Doclinewidth3_Click;

            linewidth4.Click -= Doclinewidth4_Click;
            linewidth4.Click += Doclinewidth4_Click;


            linewidth5.Click -= Doclinewidth5_Click;
            linewidth5.Click += Doclinewidth5_Click;


            linewidth6.Click -= Doclinewidth6_Click;
            linewidth6.Click += Doclinewidth6_Click;

            linewidth7.Click -= Doclinewidth7_Click;
            linewidth7.Click += Doclinewidth7_Click;

            // btDrag is marked Selected while its MouseDown handler is detached, so the drag tool
            // starts as the selected tool without running its handler.
            btDrag.MouseDown -= DocfulldrawTool2BtDrag_Click;
            btDrag.Selected = true;
            btDrag.MouseDown += DocfulldrawTool2BtDrag_Click;

            btsave.Click -= DocfulldrawTool2BtSave_Click;
            btsave.Click += DocfulldrawTool2BtSave_Click;
            btOpenFile.Click -= DoctheLowerToolbarbtOpenFile_Click;
            btOpenFile.Click += DoctheLowerToolbarbtOpenFile_Click;
            btsave.MouseEnter -= btsave_MouseEnter;
            btsave.MouseEnter += btsave_MouseEnter;
            btsave.MouseLeave -= btsave_MouseLeave;
            btsave.MouseLeave += btsave_MouseLeave;

            btFitMirrow.MouseDown -= btFitMirrow_Click;
            btFitMirrow.MouseDown += btFitMirrow_Click;

            btfitFilp.MouseDown -= btfitFilp_Click;
            btfitFilp.MouseDown += btfitFilp_Click;

            // The autofocus button appears only when GetMCUVersion returns a non-empty string.
            // Only then are MCUCapabilities read, and the lighting button is added when they
            // report Lighting. MCUCapabilities is used again in the work-mode check at the end.
            MCUVersion = GetMCUVersion();

            if (!string.IsNullOrEmpty(MCUVersion))
            {
                btAutoFocus.Click -= btAutoFocus_Click;
                btAutoFocus.Click += btAutoFocus_Click;
                btAutoFocus.Visible = true;

                MCUCapabilities = GetMCUCapabilities();

                if (MCUCapabilities.Lighting)
                {
                    btLighting.Click -= btLighting_Click;
                    btLighting.Click += btLighting_Click;
                    btLighting.Visible = true;
                }
            }


            // On the first teacher-camera start, the form is enabled if IsIPcamAutoRun_OK and the
            // video tab selection is cleared to -1; otherwise tab 0 is selected. Both changes run
            // with SelectedIndexChanged detached. Either way the camera button is selected and
            // mTeacherStatus becomes Cammera.
            if (IsFirst_OpenTeacherCamera)
            {
                mn1Screen_Click_Enabled = false;
                mn1Screen_Click_Enabled = true;
                if (IsIPcamAutoRun_OK)
                {
                    this.Enabled = true;
                }
                tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                tabVideoScreen.SelectedIndex = -1;
                tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;

                btTeacherCamera.Selected = true;
                btCamera.Selected = true;
                mTeacherStatus = TeacherStatus.Cammera;
            }
            else
            {
                tabVideoScreen.SelectedIndexChanged -= tabVideoScreen_SelectedIndexChanged;
                tabVideoScreen.SelectedIndex = 0;
                tabVideoScreen.SelectedIndexChanged += tabVideoScreen_SelectedIndexChanged;
                btCamera.Selected = true;
                mTeacherStatus = TeacherStatus.Cammera;
            }



            // The opening page is chosen only with a single screen. With no USB camera on a
            // machine type other than HH5200, the video settings page opens. With no USB camera
            // and an empty but non-null mTeacherIPCam, the drawing page opens and the camera list,
            // video settings and window playback are disabled. Every other case opens the camera
            // list.
            if (Pttp_DVS_MACHINE_TYPE_select != DVS_MACHINE_TYPE.HH5200 && (selectedCam == null))
            {
                if (wnds.ScreenNumber == 1)
                {
                    btVideoSetting.Selected = true;
                    btVideoSetting_Click(btVideoSetting, null);
                    btCameraList.Enabled = true;
                }
            }
            else if ((selectedCam == null) && mTeacherIPCam != null && mTeacherIPCam.Count == 0)
            {
                if (wnds.ScreenNumber == 1)
                {
                    btDianPingDraw_Click(btDianPingDraw, null);
                    btDianPingDraw.Selected = true;
                    btCameraList.Enabled = btVideoSetting.Enabled = false;
                    wnd_setEnabledPlaying(false);
                }
            }
            else
            {
                if (wnds.ScreenNumber == 1)
                {
                    btCameraList.Selected = true;
                    btCameraList_Click(btCameraList, null);
                }
            }

            // Any noFindIPcam thread from earlier is aborted here, and a new one is started
            // further down once the settings are read.
            if (noFindIPcam_oThread != null) noFindIPcam_oThread.Abort();

            // In one-IP-camera mode, IsCloseApp_ClearFile is true only when the ini value is
            // "true" in any letter case; an empty value gives false.
            if (IsOneIPCamMode)
            {
                string IsCloseApp_ClearFile_1 = oLang.oReadStringFromIni("AdsetForm", "IsCloseApp_ClearFile", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                if (IsCloseApp_ClearFile_1.ToString().ToLower() == "true")
                    IsCloseApp_ClearFile = true;
                else
                    IsCloseApp_ClearFile = false;

            }

            // Rd_PushMod is 0 when the ini value is empty or "0" and 1 for any other text, so "2"
            // also gives 1.
            StringBuilder StrPushMode = new StringBuilder(MAX_PATH); StrPushMode.Length = 0; StrPushMode.Append(oLang.oReadStringFromIni("AdsetForm", "Rd_PushMod", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini"));
            if (StrPushMode.ToString() == "" || StrPushMode.ToString() == "0")
                Rd_PushMod = 0;
            else
                Rd_PushMod = 1;


            // Rd_RecrodTimeMode is 0 for empty or "0", 1 for "1" and 2 for "2"; any other text
            // leaves the field unchanged.
            System.Text.StringBuilder RecrodTimeMode = new System.Text.StringBuilder(MAX_PATH); RecrodTimeMode.Length = 0; RecrodTimeMode.Append(oLang.oReadStringFromIni("AdsetForm", "Rd_RecrodTimeMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini"));
            if (RecrodTimeMode.ToString() == "" || RecrodTimeMode.ToString() == "0")
                Rd_RecrodTimeMode = 0;
            else if (RecrodTimeMode.ToString() == "1")
                Rd_RecrodTimeMode = 1;
            else if (RecrodTimeMode.ToString() == "2")
                Rd_RecrodTimeMode = 2;

            // IsSanpShotAudio is false only for "false" in any letter case; an empty value or any
            // other text turns it on.
            System.Text.StringBuilder IsSnapShotAudio = new System.Text.StringBuilder(MAX_PATH); IsSnapShotAudio.Length = 0; IsSnapShotAudio.Append(oLang.oReadStringFromIni("AdsetForm", "IsSnapShotAudio", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini"));
            if (IsSnapShotAudio.ToString().ToLower() == "false")
                AppSetZentatoId.Variables.IsSanpShotAudio = false;
            else
                AppSetZentatoId.Variables.IsSanpShotAudio = true;

            // MsgSaveMode is always reset to 0 here, and SanpShotFormat falls back to ".jpg" when
            // the ini has no value.
            AppSetZentatoId.Variables.MsgSaveMode = 0;
            AppSetZentatoId.Variables.SanpShotFormat = oLang.oReadStringFromIni("AdsetForm", "SanpShotFormat", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (AppSetZentatoId.Variables.SanpShotFormat == "")
            {
                AppSetZentatoId.Variables.SanpShotFormat = ".jpg";
            }


            // IsShowLoyoutForm is read only when no ShowLayoutform exists yet and one-IP-camera
            // mode is off. It becomes true unless the ini says "false" in any letter case.
            if (ShowLayoutform == null)
            {
                if (!IsOneIPCamMode)
                {
                    string IsShowLoyoutForm_1 = oLang.oReadStringFromIni("AdsetForm", "IsShowLoyoutForm", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                    if (IsShowLoyoutForm_1.ToLower() == "false")
                        IsShowLoyoutForm = false;
                    else
                        IsShowLoyoutForm = true;
                }
            }
            // Run_FileCheck gets a one-element ArrayList holding the picture save path.
            ArrayList destinArray = new ArrayList();
            destinArray.Add(frame.PictureSavePath.ToString());
            Run_FileCheck(destinArray);

            // The IP-camera watcher runs noFindIPcam99_oThread as a background thread, so it does
            // not keep the process alive; any previous instance is aborted first.
            if (noFindIPcam_oThread != null) noFindIPcam_oThread.Abort();
            noFindIPcam_oThread = new Thread(noFindIPcam99_oThread);
            noFindIPcam_oThread.IsBackground = true;
            noFindIPcam_oThread.Start();

            IPCam_MultipleScreen_KoInit();

            // The calibration text comes from the first window's KoGetDemarcate, and the block
            // below is skipped when it is empty.
            strDemarcate = wnds.KoWindows[0].KoGetDemarcate(); //<====画图标定
            if (strDemarcate != "")
            {


                // The text is split on '\n'. The first line gives nMinId and fTotalLength, and the
                // loop skips both that line and the last piece, which is empty when the text ends
                // with '\n'. For example, "2,10\nA\nB\n" splits into four pieces and the loop
                // visits only A and B.
                string[] strLines = strDemarcate.Split(new char[] { '\n' });

                string[] strFirstLine = strLines[0].Split(',');
                int nMinId = int.Parse(strFirstLine[0]);
                float fTotalLength = StringToFloat(strFirstLine[1]);
                int realIndex = 0;
                for (int i = 1; i < strLines.Length - 1; i++)
                {
                    // Each entry line is comma-separated: 0 id, 1 zoom, 2 unit value (passed
                    // through StringToFloat), 3 measured unit value, 4 unit code, 5 resolution
                    // text shown in the list, 6 width, 7 height, 8 split value. A line with fewer
                    // fields, or a non-numeric unit code, throws here before the try below.
                    string[] strLine = strLines[i].Split(new char[] { ',' });
                    string strId = strLine[0];
                    string _strId = i.ToString();


                    string strZoom = strLine[1];
                    string strUnitValue = StringToFloat(strLine[2]).ToString();

                    string strEasureUnitValue = strLine[3];
                    string strUnitName = strLine[4];
                    string strWidth = strLine[6];
                    string strHeight = strLine[7];

                    // Unit codes 0 to 3 become μm, mm, cm and inch; any other number keeps the raw
                    // field text as the unit name.
                    switch (int.Parse(strLine[4]))
                    {
                        case 0:
                            strUnitName = "μm";
                            break;
                        case 1:
                            strUnitName = "mm";
                            break;
                        case 2:
                            strUnitName = "cm";
                            break;
                        case 3:
                            strUnitName = "inch";
                            break;
                    }



                    string strLnifoRes = strLine[5];

                    string strSplit = strLine[8];

                    object[] values1 = {
                                            strId,
                                            strLnifoRes,
                                            strUnitValue,
                                            strZoom,

                                            strUnitName,
                                            strLnifoRes,
                                            strWidth,
                                            strHeight,
                                            strSplit
                                        };


                    // A line is skipped when an existing item in cbSelsetDiaoDin already has its
                    // id before the first '_'. Items are added as "<list position>_<field 5>", so
                    // the third item added starts with "3_".
                    bool isHaved = false;
                    for (int hh = 0; hh < Docmeasure.cbSelsetDiaoDin.Items.Count; hh++)
                    {
                        string[] hhRuest = Docmeasure.cbSelsetDiaoDin.Items[hh].ToString().Split('_');
                        if (hhRuest[0].ToString() == strId.ToString())
                        {
                            isHaved = true;
                            break;
                        }
                    }

                    if (isHaved)
                    {
                        continue;
                    }


                    // Only entries whose width and height match the current frame are added. The
                    // frame comes from selectedCam.PreviewResolution, or from hw_Players at the
                    // selected window when no USB camera is open. For example, with nMinId 5 and
                    // matching ids 3, 4 and 5, realIndex ends at 2 and selects the id-5 entry. Any
                    // exception drops only that line.
                    try
                    {
                        DocIdflag = nMinId;
                        if (selectedCam != null)
                        {
                            if (!(selectedCam.PreviewResolution.Width.ToString() == strWidth.Trim() & selectedCam.PreviewResolution.Height.ToString().Trim() == strHeight.Trim()))
                            {
                                // A non-matching entry resets realIndex to 0 when its id equals
                                // nMinId, then is skipped.
                                if (nMinId == int.Parse(strId))
                                    realIndex = 0;
                                continue;
                            }

                            if (selectedCam.PreviewResolution.Width.ToString() == strWidth.Trim() & selectedCam.PreviewResolution.Height.ToString().Trim() == strHeight.Trim())
                            {
                                // A matching entry whose id is below nMinId moves realIndex up by
                                // one.
                                if (nMinId > int.Parse(strId))
                                {
                                    realIndex++;
                                }
                            }
                        }
                        else
                        {
                            hw curHW_1 = hw_Players[wnds.SelectedWindowIndex];
                            string curHW = string.Format("{0}x{1}", curHW_1.nwidth, curHW_1.nheight);
                            if (!((curHW_1.nwidth.ToString() == strWidth.Trim()) & (curHW_1.nheight.ToString().Trim() == strHeight.Trim())))
                            {
                                if (nMinId == int.Parse(strId))
                                    realIndex = 0;

                                continue;
                            }
                            if ((curHW_1.nwidth.ToString() == strWidth.Trim()) & (curHW_1.nheight.ToString().Trim() == strHeight.Trim()))
                            {
                                if (nMinId > int.Parse(strId))
                                    realIndex++;

                            }
                        }

                        Docmeasure.cbSelsetDiaoDin.Items.Add((Docmeasure.cbSelsetDiaoDin.Items.Count + 1).ToString() + "_" + strLnifoRes.ToString());

                    }
                    catch (Exception rt)
                    {
                    }

                }


                // After the loop, realIndex is selected with SelectedIndexChanged detached, so its
                // handler does not run for this choice. Nothing is selected when no line was
                // added.
                Docmeasure.cbSelsetDiaoDin.SelectedIndexChanged -= Docmeasure_cbSelsetDiaoDin_SelectedIndex_SelectedIndexChanged;
                if (Docmeasure.cbSelsetDiaoDin.Items.Count > 0) //显示第一个
                    Docmeasure.cbSelsetDiaoDin.SelectedIndex = realIndex;
                Docmeasure.cbSelsetDiaoDin.SelectedIndexChanged += Docmeasure_cbSelsetDiaoDin_SelectedIndex_SelectedIndexChanged;

                Docmeasure.cbSelsetDiaoDin.DropDown -= Docmeasure_cbSelsetDiaoDin_DropDown;
                Docmeasure.cbSelsetDiaoDin.DropDown += Docmeasure_cbSelsetDiaoDin_DropDown;
            }




            // TopMost is cleared again and the first picture tab button selected before the
            // work-mode check starts.
            this.TopMost = false;
            btTabPicMes_1.Selected = true;
            if (selectedCam != null)
            {
                bool IsValidResult = false;
                string strCateMode = "";
                // For a USB camera, the presave request is written to Aperture.Val, and Pan.Val is
                // then read into VideoDataType.panorama6Data. The camera type and firmware version
                // are stored in VideoDataType before a new USB120CameraWorkModeSetForm is created.
                selectedCam.Aperture.Val = IrisCMDExtensions.UsbValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA);
                int presaveData = selectedCam.Pan.Val;
                VideoDataType.panorama6Data = presaveData;

                VideoDataType.campType = VideoDataType.DVS_MACHINE_TYPE_Change(selectedCam.ExpType);
                VideoDataType.FirmwareVersion = GetFirmwareVersion();
                USB120CameraWorkModeSetform = new USB120CameraWorkModeSetForm();

                // With exactly one open camera whose ComReadDeviceName does not start with "bf_"
                // or "fl_" (any case), Pan is reset with setCom1(0), VERTRES is written to
                // Aperture and Pan.Val is read back. If DataTools.checkNum(value, 5) fails, the
                // camera is flagged and its name is appended to strCateMode for the dialog.
                if (mListOpenCams.Count == 1 && !mListOpenCams[0].ComReadDeviceName.ToLower().StartsWith("bf_") && !mListOpenCams[0].ComReadDeviceName.ToLower().StartsWith("fl_"))
                {
                    int cameraCount = mListOpenCams.Count();
                    mListOpenCams[0].Pan.setCom1(0);
                    mListOpenCams[0].Aperture.Val = VERTRES;
                    int panInfor = mListOpenCams[0].Pan.Val;
                    if (!DataTools.checkNum(panInfor, 5))
                    {
                        IsValidResult = true;
                        strCateMode += "  " + mListOpenCams[0].ComReadDeviceName;
                    }
                }

                // The work-mode form is used when that check flagged a camera or the work mode
                // does not fit. With Lighting, any USBCamera1200WorkMode other than 12 does not
                // fit; without it, CheckValidWorkMode against the current Pan value decides. When
                // neither holds, the new form is only closed.
                if (IsValidResult || (MCUCapabilities.Lighting ? USBCamera1200WorkMode != 12 : !CheckValidWorkMode(USBCamera1200WorkMode, selectedCam.Pan.Val)))
                {
                    USB1200CameraWorkModeSetFormInit(strCateMode, null);
                    // With Lighting, the option whose TabIndex is 12 is checked and confirmed
                    // through the OK handler without showing the form. For a non-IMX678 camera
                    // that CheckUsingWorkModeByMicroscope accepts, the first option is confirmed
                    // the same way. Any other case shows the dialog modally.
                    if (MCUCapabilities.Lighting)
                    {
                        var radioButton = USB120CameraWorkModeSetForm.AllButtonArray.First(x => x.TabIndex == 12);
                        if (radioButton != null)
                        {
                            radioButton.Checked = true;
                            USB120CameraWorkModeSetform_btAdSetOK_Click(null, EventArgs.Empty);
                        }
                        else
                        {
                            USB120CameraWorkModeSetform.ShowDialog(this); //<-
                        }
                    }
                    else if (VideoDataType.campType != CamParams.DVS_MACHINE_TYPE_TOTAL.IMX678 && USB120CameraWorkModeSetform.CheckUsingWorkModeByMicroscope(VideoDataType.campType, VideoDataType.FirmwareVersion))
                    {
                        USB120CameraWorkModeSetForm.AllButtonArray[0].Checked = true;
                        USB120CameraWorkModeSetform_btAdSetOK_Click(null, EventArgs.Empty);
                    }
                    else
                    {
                        USB120CameraWorkModeSetform.ShowDialog(this); //<-
                    }


                }
                else
                {
                    USB120CameraWorkModeSetform.Close();
                }
            }
            else
            {
                // Without a USB camera the check turns to the teacher IP cameras; when there are
                // none, the method returns before logging that it finished.
                if (mTeacherIPCam == null || mTeacherIPCam.Count == 0) return;

                VideoDataType.campType = VideoDataType.DVS_MACHINE_TYPE_Change(mTeacherIPCam[0].ExpType);
                VideoDataType.FirmwareVersion = GetFirmwareVersion();
                USB120CameraWorkModeSetform = new USB120CameraWorkModeSetForm();
                // Two flags are kept apart. isValidResult is the CheckValidWorkMode result for
                // NetWorkCamera1200WorkMode and the presaveData already stored on the first
                // teacher camera. IsValidResult is set when a fresh presave reading below fails
                // DataTools.checkNum(value, 5).
                bool isValidResult = CheckValidWorkMode(NetWorkCamera1200WorkMode, mTeacherIPCam[0].presaveData);
                bool IsValidResult = false;
                string strCateMode = "";
                // The single teacher camera is queried only if it is not a USBCamer1200APP device,
                // its address does not start with "192.168.43", and its display name does not
                // start with "bf_" or "fl_". The Iris request carries the presave command, and the
                // reply's "Pan" entry is stored as presaveData.
                if (mTeacherIPCam.Count == 1 && mTeacherIPCam[0].DeviceType != DVS_MACHINE_TYPE.USBCamer1200APP && !mTeacherIPCam[0].szIp.StartsWith("192.168.43") && !mTeacherIPCam[0].DisplayUserName.ToLower().StartsWith("bf_") && !mTeacherIPCam[0].DisplayUserName.ToLower().StartsWith("fl_"))
                {
                    Hashtable grouphas = HttpTools.HttpGet1200NetworkVideoParameter(mTeacherIPCam[0].szIp, MainForm.Adjvideoparameter.Iris,
                                                                              (byte)IrisCMDExtensions.RtspValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA));
                    VideoDataType itemRom = (VideoDataType)DataTools.GetKey(grouphas, "Pan");
                    if (itemRom != null)
                    {
                        mTeacherIPCam[0].presaveData = itemRom.intData;
                        if (!DataTools.checkNum(itemRom.intData, 5))
                        {
                            IsValidResult = true;
                            strCateMode += "  " + mTeacherIPCam[0].DisplayUserName;
                        }
                    }
                }
                // The same query runs for a single mIPCamApc camera, and a failing value there is
                // also stored in VideoDataType.panorama6Data.
                if (mIPCamApc.Count == 1  && mIPCamApc[0].DeviceType != DVS_MACHINE_TYPE.USBCamer1200APP && !mIPCamApc[0].szIp.StartsWith("192.168.43") && !mIPCamApc[0].DisplayUserName.ToLower().StartsWith("bf_") && !mIPCamApc[0].DisplayUserName.ToLower().StartsWith("fl_"))
                {
                    Hashtable grouphas = HttpTools.HttpGet1200NetworkVideoParameter(mIPCamApc[0].szIp, MainForm.Adjvideoparameter.Iris, (byte)IrisCMDExtensions.RtspValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA));
                    VideoDataType itemRom = (VideoDataType)DataTools.GetKey(grouphas, "Pan");
                    if (itemRom != null)
                    {
                        mIPCamApc[0].presaveData = itemRom.intData;
                        if (!DataTools.checkNum(itemRom.intData, 5))
                        {
                            VideoDataType.panorama6Data = itemRom.intData;
                            IsValidResult = true;
                            strCateMode += "  " + mIPCamApc[0].DisplayUserName;
                        }
                    }
                }


                // The presave value is also fetched in the same way for the address in
                // Pttp_IP_select.
                Hashtable group = HttpTools.HttpGet1200NetworkVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Iris,
                                                                       (byte)IrisCMDExtensions.RtspValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA));
                VideoDataType itemTempRom = (VideoDataType)DataTools.GetKey(group, "Pan");
                // The form is handled as in the USB branch, without the Lighting case. A flagged
                // camera or an unfit work mode leads to confirming the first option or a modal
                // dialog; otherwise the form is closed.
                if (IsValidResult || isValidResult == false)
                {
                    USB1200CameraWorkModeSetFormInit(strCateMode, null);
                    if (VideoDataType.campType != CamParams.DVS_MACHINE_TYPE_TOTAL.IMX678 && USB120CameraWorkModeSetform.CheckUsingWorkModeByMicroscope(VideoDataType.campType, VideoDataType.FirmwareVersion))
                    {
                        USB120CameraWorkModeSetForm.AllButtonArray[0].Checked = true;
                        USB120CameraWorkModeSetform_btAdSetOK_Click(null, EventArgs.Empty);
                    }
                    else
                    {
                        USB120CameraWorkModeSetform.ShowDialog(this); //<-
                    }
                }
                else
                {
                    USB120CameraWorkModeSetform.Close();
                }
            }

            // This line is reached only when none of the early returns above was taken.
            LogHelper.logInfo.Info("MainForm_Shown finish");
        }

	}
}
