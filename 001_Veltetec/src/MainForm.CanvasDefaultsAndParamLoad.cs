/*
 * Handles the Escape key on the first document panel, reloads a picture into the first drawing
 * window, and pushes default drawing settings into the grid of KoDraw windows, the multi-screen
 * control and the video control. SetKoWindowDefValue derives one font from IsImageMode and
 * marshals it into an unmanaged LOGFONT buffer. It passes that buffer's address, st_LineColor and
 * st_LineWidth to each control, then frees the buffer. VideoDrawinit re-initialises only the video
 * control, and only while frame.SelectedCam is set. Getdat_videoParm reads the "VideoParam"
 * section of an INI file into the DX_ video fields one key at a time, so one bad value does not
 * stop the rest.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Net.Http;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using Microsoft.Win32;
using Newtonsoft.Json;
using Veltetec.oTool;
using log4net;
using AForge.Video;
using File = System.IO.File;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using System.Security.AccessControl;
using static AppSetZentatoId.Variables;
using Application = System.Windows.Forms.Application;
using OpenCvSharp;
using System.Diagnostics.Contracts;
using OpenCvSharp.Flann;
using Newtonsoft.Json.Linq;

namespace Veltetec {
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm {
        #region 按下ESC鍵時離開(關閉)全螢幕檢視

        /// <summary>
        /// 按下ESC鍵時離開(關閉)全螢幕檢視
        /// </summary>
        private void pnDoc1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {


            // Compares the key's enum name, so only Escape goes further. The full-screen block and
            // the slideshow block below are separate checks, and one press runs both when both
            // states are active.
            if (e.KeyCode.ToString() == "Escape") {
                if (IsFullScreen) {
                    // Leaves full screen on the selected window, then zooms with -1, 300 and
                    // centres the canvas. This zoom-and-centre pair follows every document load in
                    // this file.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                    // Clearing the flag here means a second Escape press skips this block.
                    IsFullScreen = false;

                    this.Visible = true;
                    // Detaches the four full-screen context-menu handlers, so those menu items
                    // stop calling the full-screen actions once the window is back in normal view.
                    mnRightFullScreenFitWidthScale.Click -= new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
                    mnRightFullScreenActual.Click -= new EventHandler(DocmnRightFullScreenActual_Click);
                    mnRightFullScreenFitSizeScale.Click -= new EventHandler(DocmnRightFullScreenFitSizeScale_Click);
                    mnRightFullScreenQuit.Click -= new EventHandler(DocmnRightFullScreenQuit_Click);
                    CloseOtherForm();
                    // The tool form is rebuilt only if it exists and has not been disposed. A
                    // closed form is disposed, so a new FullToolForm is created, set up by
                    // FullToolFormInit and shown in place of the old one.
                    if (fulltoolform != null) {
                        if (!fulltoolform.IsDisposed) {
                            fulltoolform.Close();
                            fulltoolform = new FullToolForm();
                            FullToolFormInit();
                            fulltoolform.Show();
                        }
                    }

                }

                // A non-empty showpictruePath marks a running slideshow. Clearing it first means
                // later checks of this path treat the slideshow as ended.
                if (!String.IsNullOrEmpty(showpictruePath)) {
                    showpictruePath = string.Empty;
                    // Disables and stops the timer and detaches timerSlideshow_Tick, so no further
                    // Elapsed events advance the slideshow.
                    timerSlideshow.Enabled = false;
                    timerSlideshow.Stop();
                    timerSlideshow.Elapsed -= new System.Timers.ElapsedEventHandler(timerSlideshow_Tick);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
                    // The selected window's label text holds its index into frame.CurFilePath, so
                    // a label of "2" makes the window reload frame.CurFilePath[2]. int.Parse
                    // throws if the label text is not a whole number.
                    int selectidx = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);

                    // Restores the file this window showed before the slideshow. The scale
                    // position parameter is set before KoNewDocument, as in every load path in
                    // this file, and the document is then zoomed and centred.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[selectidx], -1);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                }


            }
        }

        /// <summary>
        /// Escape handling exists only for pnDoc1; the key handlers of the other three panels do
        /// nothing.
        /// </summary>
        private void pnDoc2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {

        }

        private void pnDoc3_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {

        }

        private void pnDoc4_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {

        }
        #endregion

        #region 影像擷取事件

        /// <summary>
        /// Capture begin and finish events from all four panels are received here but produce no
        /// action.
        /// </summary>
        private void pnDoc1_OnBeginCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnBeginCaptureEvent e) {

        }

        private void pnDoc1_OnFinishedCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnFinishedCaptureEvent e) {

        }

        private void pnDoc2_OnBeginCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnBeginCaptureEvent e) {

        }

        private void pnDoc2_OnFinishedCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnFinishedCaptureEvent e) {

        }

        private void pnDoc3_OnBeginCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnBeginCaptureEvent e) {

        }

        private void pnDoc3_OnFinishedCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnFinishedCaptureEvent e) {

        }

        private void pnDoc4_OnBeginCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnBeginCaptureEvent e) {

        }

        private void pnDoc4_OnFinishedCapture(object sender, AxKoDrawLib._DKoDrawEvents_OnFinishedCaptureEvent e) {

        }
        #endregion
        #region 文件集讀取讀檔方法
        /// <summary>
        /// 重讀文件集選定的原稿檔
        /// 有選擇就讀他,沒有選擇，讀取上次編輯的原稿檔
        /// </summary>
        /// <param name="frame"></param>
        private void RefreshDocLoadPictrue (FrameClass frame) {
            // Acts only when nothing is selected in lvDoc; while an item is selected, this method
            // changes nothing.
            if (lvDoc.SelectedItems.Count==0) {
                // Starts from olv.GetLastFilePath() and replaces it with frame.CurFilePath[0] when
                // that slot is neither null nor empty. For example, a last path of "a.jpg" and a
                // slot of "b.jpg" loads "b.jpg", while an empty slot loads "a.jpg".
                string pic_filepath = olv.GetLastFilePath();
                if (frame.CurFilePath[0] != null && frame.CurFilePath[0]!="") {
                    pic_filepath=frame.CurFilePath[0];
                }
                if (!String.IsNullOrEmpty(pic_filepath)) {
                    // The document opens in window 0, but zoom and centre go to the selected
                    // window, which is window 0 only when that window is the selection.
                    wnds.KoWindows[0].KoSetParam(72, 0, defaultScalePosition);
                    wnds.KoWindows[0].KoNewDocument(pic_filepath, -1);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                    // Records the loaded path in slot 0, so the next call prefers it over olv's
                    // last path.
                    frame.CurFilePath[0] = pic_filepath;
                }
                else {
                    // With no path from either source, window 0 gets a blank document and slot 0
                    // is reset to empty.
                    wnds.KoWindows[0].KoSetParam(72, 0, defaultScalePosition);
                    wnds.KoWindows[0].KoNewDocument(String.Empty, -1);
                    frame.CurFilePath[0] = String.Empty;
                }
            }
        }


        #endregion

        //set defaultvalue
        public void SetKoWindowDefValue() {
            // 畫面預設設定
            LOGFONT lf = new LOGFONT();

            // Font size follows IsImageMode: 1 gives 25 points, 2 gives 42, and any other value
            // gives 20. The same Font object is stored in m_localFont and st_Font, and below in
            // etTag_Font.
            if (IsImageMode == 1)
            {
                m_localFont = st_Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, (float)25);
            }
            else if (IsImageMode == 2) {
                m_localFont = st_Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, (float)42);
            }
            else {
                m_localFont = st_Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, (float)20);
            }
            // Tags use the same font and line colour as drawing, so whatever st_Font and
            // st_LineColor hold at this point also becomes the tag default.
            etTag_Font = st_Font;
            etTagColor = st_LineColor;

            // The LOGFONT is copied into a global buffer whose address is passed as an int to
            // several KoSetParam calls. The buffer stays allocated until Marshal.FreeHGlobal at
            // the end of this method, after all three kinds of control have received the address.
            m_localFont.ToLogFont(lf);
            IntPtr ptrFont = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
            Marshal.StructureToPtr(lf, ptrFont, false);
            // Gives each window in wnds.KoWindows the same canvas size, function mode, colours,
            // widths and font, so all grid windows start out identical.
            foreach (AxKoDrawLib.AxKoDraw kodraw in wnds.KoWindows) {
                kodraw.KoSetCanvasSize(1024, 760);
                kodraw.KoSetFunctionMode(6);
                // Each colour setting goes through GetCustomColor(st_LineColor) and each width
                // setting uses st_LineWidth, so these two fields set the default pen for every
                // window.
                kodraw.KoSetParam(1, 0, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(0, 0, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(52, 0, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(48, 0, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(3, 0, st_LineWidth);
                kodraw.KoSetParam(25, 3, st_LineWidth);
                kodraw.KoSetParam(36, 3, st_LineWidth);
                kodraw.KoSetParam(27, 3, st_LineWidth);
                kodraw.KoSetParam(38, 3, st_LineWidth);
                kodraw.KoSetParam(49, 0, st_LineWidth);
                kodraw.KoSetParam(4, 0, 0);
                kodraw.KoSetParam(43, 0, ptrFont.ToInt32());
                kodraw.KoSetParam(6, 0, ptrFont.ToInt32());
                kodraw.KoSetParam(66, 0, ptrFont.ToInt32());
                kodraw.KoSetParam(54, 54, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(25, 1, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(74, 4, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(74, 93, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(74, 7, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(74, 33, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(74, 26, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(74, 24, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(54, 54, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(60, 0, (int)GetCustomColor(st_LineColor));
                kodraw.KoSetParam(71, 0, (int)GetCustomColor(st_LineColor));
                // Packs Color.Blue as R<<16 | G<<8 | B; with R=0, G=0 and B=255 this gives 255.
                kodraw.KoSetParam(51, 51, (int)(Color.Blue.R << 16 | Color.Blue.G << 8 | Color.Blue.B));
                kodraw.KoEnableMouseKey(63);  //電腦版本為 int  平板版本為bool
                kodraw.KoSetParam(44, 0, 0);
                kodraw.KoSetRotateCameraOnly(0);
                kodraw.KoSetParam(56, 0, 100);
                kodraw.KoSetParam(57, 0, 0);
                kodraw.KoShowMenuIcon(0);
                kodraw.KoSetParam(73, 0, 0);
                kodraw.KoSetMaxZoom(200);


                // UI_mode 0 uses a dark grey control background and the form's own BackColor for
                // parameter 67. Mode 1 uses light grey for both and repaints the labels. Any other
                // mode leaves the background unchanged.
                if (UI_mode == 0) {
                    kodraw.KoSetCtrlBackColor(Color.FromArgb(72, 72, 72).ToArgb());
                    kodraw.KoSetParam(67, 0, (int)GetCustomColor(this.BackColor));
                }
                else if (UI_mode == 1) {
                    kodraw.KoSetCtrlBackColor(Color.FromArgb(200, 200, 200).ToArgb());
                    kodraw.KoSetParam(67, 0, (int)GetCustomColor(Color.FromArgb(200, 200, 200)));
                    // These label loops sit inside the per-window loop, so they run once per
                    // window and write the same colour each time.
                    for (int i = 0; i < wnds.listLabel.Count; i++) {
                        wnds.listLabel[i].BackColor = Color.FromArgb(200, 200, 200);
                    }
                    for (int i = 0; i < wnds.lbDisplayUserNameList.Count; i++) {
                        wnds.lbDisplayUserNameList[i].BackColor = Color.FromArgb(200, 200, 200);
                    }
                }

                kodraw.KoSetParam(87, 0, 1);

            }
            //二頁展示時採用
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();
            // Screen.GetBounds(this) gives the full bounds of the screen showing the form. The
            // multi-screen and video canvases are sized to it rather than to 1024x760.
            bounds = Screen.GetBounds(this);

            MultipleScreen.KoSetScaleType(1);   //KoSetScaleType KoCanvasZoom 強制縮圖會以大張為準

            MultipleScreen.KoSetParam(63, 0, 1);

            // KoInit runs before the canvas size, document and language calls that follow.
            MultipleScreen.KoInit();
            MultipleScreen.KoSetParam(72, 0, defaultScalePosition);
            MultipleScreen.KoSetCanvasSize(bounds.Width, bounds.Height);
            MultipleScreen.KoNewDocument("", 100);
            // The language file path is StartupPath\setting\Lang\ followed by frame.LangFileName.
            MultipleScreen.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting" + "\\Lang\\" + frame.LangFileName));
            MultipleScreen.KoSetParam(57, 0, 0);
            // Links the view handles of pnDoc1 to pnDoc4 to slots 0 to 3 of MultipleScreen.
            MultipleScreen.KoSetKoDrawHWnd(0, pnDoc1.KoGetViewHWnd());
            MultipleScreen.KoSetKoDrawHWnd(1, pnDoc2.KoGetViewHWnd());
            MultipleScreen.KoSetKoDrawHWnd(2, pnDoc3.KoGetViewHWnd());
            MultipleScreen.KoSetKoDrawHWnd(3, pnDoc4.KoGetViewHWnd());
            MultipleScreen.KoSetFunctionMode(6);
            MultipleScreen.KoSetParam(1, 0, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(0, 0, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(3, 0, st_LineWidth);
            MultipleScreen.KoSetParam(25, 3, st_LineWidth);
            MultipleScreen.KoSetParam(36, 3, st_LineWidth);
            MultipleScreen.KoSetParam(27, 3, st_LineWidth);
            MultipleScreen.KoSetParam(38, 3, st_LineWidth);
            MultipleScreen.KoSetParam(49, 0, st_LineWidth);
            MultipleScreen.KoSetParam(4, 0, 0);
            MultipleScreen.KoSetParam(43, 0, ptrFont.ToInt32());
            MultipleScreen.KoSetParam(6, 0, ptrFont.ToInt32());
            MultipleScreen.KoSetParam(54, 54, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(25, 1, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(74, 4, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(74, 93, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(74, 7, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(74, 33, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(74, 26, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(74, 24, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(54, 54, (int)GetCustomColor(st_LineColor));
            // Sets both colour pickers to st_LineColor so they match the pen just given to the
            // controls.
            Docdrawset.ccColor.SelectedColor = Docmeasureset.ccColor.SelectedColor = st_LineColor;
            MultipleScreen.KoSetParam(52, 0, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(48, 0, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(60, 0, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(71, 0, (int)GetCustomColor(st_LineColor));
            MultipleScreen.KoSetParam(51, 51, (int)(Color.Blue.R << 16 | Color.Blue.G << 8 | Color.Blue.B));
            // The grid windows get 63 as their mouse-key argument, while this control gets
            // CR_INVALID_DATA.
            MultipleScreen.KoEnableMouseKey(CR_INVALID_DATA);
            MultipleScreen.KoSetParam(44, 0, 0);
            MultipleScreen.KoSetRotateCameraOnly(0);
            MultipleScreen.KoSetParam(56, 0, 100);
            MultipleScreen.KoSetParam(57, 0, 0);
            MultipleScreen.KoShowMenuIcon(0);
            MultipleScreen.KoSetParam(87, 0, 1);
            MultipleScreen.KoSetMaxZoom(200);

            MultipleScreen.KoSetParam(72, 0, defaultScalePosition);
            // A second KoNewDocument follows KoSetWorkingMode(4), so the blank screen-sized
            // document is created again after the mode change. The scale position is set once more
            // just before it.
            MultipleScreen.KoSetWorkingMode(4);
            MultipleScreen.KoNewDocument("", 100);

            // VideoDraw gets the same pen, font and colour settings as MultipleScreen and is sized
            // to the screen, but gets no view handles and no working mode.
            VideoDraw.KoInit();
            VideoDraw.KoSetCanvasSize(bounds.Width, bounds.Height);
            VideoDraw.KoSetParam(72, 0, defaultScalePosition);
            VideoDraw.KoNewDocument("", 100);
            VideoDraw.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting" + "\\Lang\\" + frame.LangFileName));
            VideoDraw.KoSetParam(56, 0, 100);
            VideoDraw.KoSetParam(57, 0, 0);
            VideoDraw.KoSetFunctionMode(6);
            VideoDraw.KoSetParam(1, 0, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(0, 0, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(3, 0, st_LineWidth);
            VideoDraw.KoSetParam(25, 3, st_LineWidth);
            VideoDraw.KoSetParam(36, 3, st_LineWidth);
            VideoDraw.KoSetParam(27, 3, st_LineWidth);
            VideoDraw.KoSetParam(38, 3, st_LineWidth);
            VideoDraw.KoSetParam(49, 0, st_LineWidth);
            VideoDraw.KoSetParam(4, 0, 0);
            VideoDraw.KoSetParam(43, 0, ptrFont.ToInt32());
            VideoDraw.KoSetParam(6, 0, ptrFont.ToInt32());
            VideoDraw.KoSetParam(54, 54, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(25, 1, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(74, 4, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(74, 93, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(74, 7, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(74, 33, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(74, 26, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(74, 24, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(54, 54, (int)GetCustomColor(st_LineColor));
            VideoDraw.KoSetParam(51, 51, (int)(Color.Blue.R << 16 | Color.Blue.G << 8 | Color.Blue.B));
            VideoDraw.KoEnableMouseKey(CR_INVALID_DATA); //(2023/08/02)平板版本無此行 (2023/08/25)
            VideoDraw.KoSetParam(44, 0, 0);
            VideoDraw.KoSetRotateCameraOnly(0);
            VideoDraw.KoSetParam(56, 0, 100);
            VideoDraw.KoSetParam(57, 0, 0);
            VideoDraw.KoShowMenuIcon(0);
            VideoDraw.KoSetMaxZoom(200);
            // Frees the font buffer once the last control has been configured; no later line in
            // this method reads ptrFont.
            Marshal.FreeHGlobal(ptrFont);

        }

        /// <summary>
        /// 設定影像視窗指標變數值
        /// </summary>
        public void VideoDrawinit() {
            // Returns without changing anything while no camera is selected.
            CamUi cam = frame.SelectedCam;

            if (cam is null) return;

            LOGFONT lf = new LOGFONT();
            // Replaces m_localFont with a 42-point font whatever IsImageMode is, while
            // SetKoWindowDefValue chooses 20, 25 or 42 by mode.
            m_localFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, (float)42);
            m_localFont.ToLogFont(lf);
            IntPtr ptrFont = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
            Marshal.StructureToPtr(lf, ptrFont, false);

            //影像視窗
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();
            bounds = Screen.GetBounds(this);

            // Re-initialises VideoDraw to a blank document the size of the screen. It resets only
            // the display, mouse and zoom settings listed here; the colour, width and font
            // settings from SetKoWindowDefValue are not repeated.
            VideoDraw.KoInit();
            VideoDraw.KoSetCanvasSize(bounds.Width, bounds.Height);
            VideoDraw.KoNewDocument("", 100);
            VideoDraw.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\" + "Lang\\" + frame.LangFileName));
            VideoDraw.KoSetParam(56, 0, 100);
            VideoDraw.KoSetParam(57, 0, 0);
            VideoDraw.KoSetParam(51, 51, (int)(Color.Blue.R << 16 | Color.Blue.G << 8 | Color.Blue.B));
            VideoDraw.KoEnableMouseKey(63);
            VideoDraw.KoSetParam(44, 0, 0);
            VideoDraw.KoSetRotateCameraOnly(0);
            VideoDraw.KoSetParam(56, 0, 100);
            VideoDraw.KoSetParam(57, 0, 0);
            VideoDraw.KoSetMaxZoom(200);
            Marshal.FreeHGlobal(ptrFont);
        }

        // method
        /// <summary>
        /// 讀取影像參數檔
        /// </summary>
        /// <param name="dat_path"></param>
        private bool Getdat_videoParm(string dat_path) {
            // The outer try catches only what the per-key blocks let through. In that case it
            // writes "Error88" and the exception text to the log and returns false.
            try {
                bool flag = false;


                // SliceMode falls back to -1 when its value is missing or is not a whole number.
                try {
                    DX_SliceMode = Int32.Parse(oLang.oReadStringFromIni("VideoParam", "SliceMode", dat_path));
                }
                catch (Exception ex1) {
                    DX_SliceMode = -1;
                }
                try {
                    string CkExposure = oLang.oReadStringFromIni("VideoParam", "CkExposure", dat_path);
                    // An empty CkExposure ends the read with false. SliceMode is already stored at
                    // that point, and each key after this one keeps its previous value.
                    if(CkExposure=="") return false;  //當影像參數檔中找不到時,50w參數檔及5M參數檔可能會少這一項參數
                    // Boolean keys become true only for "true" in any letter case; any other text,
                    // such as "1" or "yes", gives false.
                    if (CkExposure.ToLower() == "true")
                        DX_CkExposure = true;
                    else
                        DX_CkExposure = false;
                }
                catch (Exception ex1) {
                }
                try {
                    // A failed Int32.Parse leaves DX_TeExposure, and below it
                    // DX_TeExposure_wExpTimeMax, at their previous values. The TryParse keys that
                    // follow behave differently.
                    DX_TeExposure = Int32.Parse(oLang.oReadStringFromIni("VideoParam", "TeExposure", dat_path));
                }
                catch (Exception ex1) {

                }
                try {
                    DX_TeExposure_wExpTimeMax = Int32.Parse(oLang.oReadStringFromIni("VideoParam", "TeExposure_wExpTimeMax", dat_path));
                }
                catch (Exception ex1) {

                }

                try {
                    string CkWb = oLang.oReadStringFromIni("VideoParam", "CkWb", dat_path);
                    if (CkWb.ToLower() == "true")
                        DX_CkWb = true;
                    else
                        DX_CkWb = false;
                }
                catch (Exception ex1) {
                }
                try {



                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeWBR", dat_path), out DX_TeWBR);

                    //此方法如果转换失败会返回false, 将第二个参数设为out时，不管转换成功与否 都返回0 

                }
                catch (Exception ex1) {

                }
                try {

                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeWBB", dat_path), out DX_TeWBB);
                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeWBG", dat_path), out DX_TeWBG);

                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeBrightness", dat_path), out DX_TeBrightness);



                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeContrast", dat_path), out DX_TeContrast);
                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeSaturation", dat_path), out DX_TeSaturation);
                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeSHARPNESS", dat_path), out DX_TeSHARPNESS);
                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeGamma", dat_path), out DX_TeGamma);
                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeHue", dat_path), out DX_TeHue);
                }
                catch (Exception ex1) {

                }
                try {
                    // The INI key TeUVCGain is stored in DX_UVCGain, without the Te prefix that
                    // the other field names keep.
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeUVCGain", dat_path), out DX_UVCGain);
                }
                catch (Exception ex1) {

                }
                try {
                    Int32.TryParse(oLang.oReadStringFromIni("VideoParam", "TeBacklightComp", dat_path), out DX_TeBacklightComp);

                }
                catch (Exception ex1) {

                }



                try {
                    string CK_ColorToBlack = oLang.oReadStringFromIni("VideoParam", "CK_ColorToBlack", dat_path);
                    if (CK_ColorToBlack.ToLower() == "true")
                        DX_CK_ColorToBlack = true;
                    else
                        DX_CK_ColorToBlack = false;

                }
                catch (Exception ex1) {

                }
                try {
                    string CkANTIFOG = oLang.oReadStringFromIni("VideoParam", "CkANTIFOG", dat_path);
                    if (CkANTIFOG.ToLower() == "true")
                        DX_CkANTIFOG = true;
                    else
                        DX_CkANTIFOG = false;
                }
                catch (Exception ex1) {

                }
                // Reaching this line means every key was tried. True is returned even if some
                // values failed to parse and fell back as described above.
                flag = true;
                return flag;

            }
            catch (Exception ex) {
                writeLog("Error88");
                writeLog(ex.ToString());
                return false;
            }

        }
    }
}
