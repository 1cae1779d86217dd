/*
 * Event handlers and helper methods for the main window: language switching, tray and layout
 * handling, camera and split-screen menus, line-width and tool settings on the AxKoDraw canvases,
 * network-camera requests, dialog setup, and chat and homework sending to students. Most handlers
 * turn a click into a change of shared form state, such as wnds (the video windows and their
 * canvases), frame (the settings), selectedCam and Pttp_IP_select (the chosen USB or network
 * camera). The exposure, frame-rate, reset and UDP requests to network cameras all go through
 * HttpCgi and CgiValue, and their callers log a failure and return a failure value instead of
 * throwing. Dialog init methods apply the app font and language-file captions through
 * InitFormTexts, then wire the dialog's buttons to handlers here. The thread bodies near the end
 * reach controls only through BeginInvoke or Invoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    // The event handlers and methods that MainForm's designer parts and partial files wire or call
    // and no partial holds, each written from its name, its wiring and the code around its calls.
    public partial class MainForm
    {
        #region icon folders passed to SetIcoPath

        // SetIcoPath(stat): 0 hover, 1 locked (disabled), 2 selected, 3 normal.
        private static class opath
        {
            /// <summary>
            /// Index is the normal state that the parameterless SetIcoPath passes and that the
            /// MouseLeave handlers restore; Index_cursor is the hover state that the MouseEnter
            /// handlers pass.
            /// </summary>
            public const int Index = 3;
            public const int Index_cursor = 0;
            public const int Index_ing = 2;
            public const int Index_disable = 1;
        }

        private static class icoType
        {
            public const int dark = 3;
        }

        private static class SetIcoPathFlag
        {
            public const int btSettingFlag = 0;
            public const int btSettingFlag_On = 3;
        }

        // UI_mode 1 is the all-in-one layout with the fine zoom slider.
        private static class CE_UIMode
        {
            public const int UI_Fine = 1;
        }

        // IsImageMode: 0 the ordinary (document) layout, 2 the enlarged touch (image) layout.
        private enum IMG_VIEW_MOD_1
        {
            eKMODD_IU_DOCUMENT_READ_MODE = 0,
            eKMODD_IU_IMAGE_READ_MODE_NORMAL = 2,
        }

        // The booth's live-camera mode, the one whose overlay MainForm_Activated refits.
        private enum AppModeType
        {
            /// <summary>
            /// The single member takes its value from AppMode.Video, so a cast between the two
            /// enums yields the same number.
            /// </summary>
            DesignTime = AppMode.Video,
        }

        /// <summary>The address one ping timer sends to, and its Ping.</summary>
        private class StateValue
        {
            public string pingtext;
            public System.Net.NetworkInformation.Ping ping;
        }

        /// <summary>One row of the ping table: the address and what its replies gave.</summary>
        public class PingData
        {
            /// <summary>
            /// The Status text that UpdateErr writes; because it is static, changing it changes
            /// what every row shows on its next failure.
            /// </summary>
            public static string RequestFailure = "Request failed";

            /// <summary>
            /// Only the address is set here: Status stays null and the counters stay zero until the
            /// first Update or UpdateErr.
            /// </summary>
            public PingData(string website)
            {
                this.website = website;
            }

            public string website { get; private set; }
            public string Status { get; private set; }
            public long Time { get; private set; }
            public int Ttl { get; private set; }
            public int Sent { get; private set; }
            public int Lost { get; private set; }

            /// <summary>
            /// Every reply counts as sent and never as lost, whatever its status: a TimedOut reply
            /// raises Sent only, and Status shows that enum name. Ttl falls back to 0 when the
            /// reply carries no Options.
            /// </summary>
            public void Update(System.Net.NetworkInformation.PingReply reply)
            {
                Sent++;
                Status = reply.Status.ToString();
                Time = reply.RoundtripTime;
                Ttl = reply.Options != null ? reply.Options.Ttl : 0;
            }

            /// <summary>
            /// Counts a send that produced no reply object: Sent and Lost both rise, so after 3
            /// replies and 1 failure the row shows 1 lost of 4 sent. Time and Ttl keep the values
            /// of the last reply.
            /// </summary>
            public void UpdateErr()
            {
                Sent++;
                Lost++;
                Status = RequestFailure;
            }
        }

        /// <summary>
        /// Returns the folder of the normal state, opath.Index (3).
        /// </summary>
        private string SetIcoPath()
        {
            return SetIcoPath(opath.Index);
        }

        private enum SpecialSettingUIMode
        {
            xSingle = 1,
        }

        private enum VideoScreenChangeMode
        {
            ModeNone,
            ModeFull,
            ModeSideways,
        }

        private enum VideoScreenMode
        {
            ModeNone,
        }

        #endregion

        #region language

        /// <summary>
        /// Writes the chosen file name under the product's section, key Language, into
        /// &lt;SettingIniFilePath&gt;\setting\app\&lt;product&gt;.ini, then reloads texts and fonts
        /// and recaptions the menus. It unchecks every item of the language menu last, so the
        /// calling click handler must check its own item afterwards, as each tsmn handler below
        /// does.
        /// </summary>
        private void SetLanguageFile(string langFile)
        {
            string ini = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini";
            oLang.WritePrivateProfileString(this.frame.AppProductName, "Language", langFile, ini);
            // The order matters: SoftwareUiLangueAndFont loads the new language file before
            // SetUILangle reads captions from it.
            SoftwareUiLangueAndFont();
            SetUILangle();
            // Separators and other non-menu items fail the as-cast and are skipped; once the
            // caller checks its own item, exactly one language is marked.
            foreach (ToolStripItem item in mnLanguage.DropDownItems)
            {
                ToolStripMenuItem mi = item as ToolStripMenuItem;
                if (mi != null) mi.Checked = false;
            }
        }

        /// <summary>
        /// Each language item passes its own ini file name and checks itself only after
        /// SetLanguageFile has cleared the menu.
        /// </summary>
        private void tsmnChinesePRC_Click(object sender, EventArgs e) { SetLanguageFile("0x0804.ini"); tsmnChinesePRC.Checked = true; }
        private void tsmnChineseTai_Click(object sender, EventArgs e) { SetLanguageFile("0x0404.ini"); tsmnChineseTai.Checked = true; }
        private void tsmnEgnlish_Click(object sender, EventArgs e) { SetLanguageFile("0x0409.ini"); tsmnEgnlish.Checked = true; }
        private void tsmnJapanese_Click(object sender, EventArgs e) { SetLanguageFile("0x0411.ini"); tsmnJapanese.Checked = true; }
        private void tsmnRussian_Click(object sender, EventArgs e) { SetLanguageFile("0x0419.ini"); tsmnRussian.Checked = true; }
        private void tsmnPortuguese_Click(object sender, EventArgs e) { SetLanguageFile("0x0416.ini"); tsmnPortuguese.Checked = true; }
        private void tsmnSpanish_Click(object sender, EventArgs e) { SetLanguageFile("0x040A.ini"); tsmnSpanish.Checked = true; }
        private void tsmnDeutsch_Click(object sender, EventArgs e) { SetLanguageFile("0x0407.ini"); tsmnDeutsch.Checked = true; }
        private void tsmnSweden_Click(object sender, EventArgs e) { SetLanguageFile("0x041D.ini"); tsmnSweden.Checked = true; }

        /// <summary>
        /// Captions of the main window's menus from the language file that SoftwareUiLangueAndFont
        /// loaded.
        /// </summary>
        private void SetUILangle()
        {
            // The captions of these items come from the MainForm section, under the key Text_ plus
            // the item's Name.
            ToolStripItem[] items = {
                mnSetting, mnLanguage, mnAdVancedSetting, tsmnAbout, tsmnHelp, tsmnChinesePRC, tsmnChineseTai, tsmnEgnlish,
                tsmnJapanese, tsmnRussian, tsmnPortuguese, tsmnSpanish, tsmnDeutsch, tsmnSweden, mnSendFileToPhone,
                mnRightOpen, mnRightOpenPath, mnRightCopy, mnRightCut, mnRightPaste, mnRightDel, nmRightAllDel, mnRightRename,
                mnRightrefresh, mnRightEmail, mnRightOCR, mnRightPlay, mnRightPause, mnRightStop, mn1Screen, mn2Screen, mn4Screen,
                mn9Screen, mnfullScreen, mnRightFullScreenActual, mnRightFullScreenFitSizeScale,
                mnRightFullScreenFitWidthScale, mnRightFullScreenQuit, mnRight1ScreenScreenActual, mnRight1ScreenFitSizeScale,
                mnRight1ScreenFitWidthScale };
            // Null entries are skipped, and an empty or missing entry keeps the current caption,
            // so a language file without some keys still shows every menu.
            foreach (ToolStripItem item in items)
            {
                if (item == null) continue;
                string text = oLang.oReadLangFromIni("MainForm", "Text_" + item.Name);
                if (!string.IsNullOrEmpty(text)) item.Text = text;
            }
            // The window title and the tray tooltip come from the frame settings, not from the
            // language file.
            this.Text = frame.AppMainTilte;
            notifyIconMainForm.Text = frame.AppProductName;
            // The tray shows the window's icon (a placeholder, as the other windows get it).
            notifyIconMainForm.Icon = this.Icon;
        }

        #endregion

        #region window, tray and exit

        /// <summary>
        /// Closing goes through the form's normal FormClosing path rather than ending the
        /// application directly.
        /// </summary>
        private void btSoftExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void notifyIconMainForm_MouseClick(object sender, MouseEventArgs e)
        {
            // PreFilterMessage calls this with no event arguments for the window's system commands.
            if (e != null && e.Button != MouseButtons.Left) return;
            // Brings back a window that was hidden to the tray; a minimized one comes back
            // maximized, not at its earlier normal size.
            this.Visible = true;
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Maximized;
            this.Activate();
        }

        /// <summary>
        /// Any drag or resize of the main window hides the floating helper windows (see
        /// CloseOtherForm).
        /// </summary>
        private void MainForm_ResizeBegin(object sender, EventArgs e)
        {
            CloseOtherForm();
        }

        /// <summary>
        /// Only re-enabling activates the window; disabling it does nothing here.
        /// </summary>
        private void MainForm_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled) this.Activate();
        }

        /// <summary>
        /// The top panel spans the window's top strip, where the toolbar lies too: the toolbar goes in front of
        /// the panel, beside its object tools, in one row as long as its shown buttons.
        /// </summary>
        private void pnTop_Load(object sender, EventArgs e)
        {
            pnTop.BackColor = this.BackColor;
            // The toolbar's left edge is the panel's left plus the tab strip's right edge, so the
            // toolbar starts where tabUpperToolbar ends.
            fpltoptools.Left = pnTop.Left + tabUpperToolbar.Right;
            fpltoptools.WrapContents = false;
            fpltoptools.AutoSize = true;
            // Giving the toolbar the panel's z-order index places it in front of the panel,
            // because a lower child index is drawn on top in WinForms.
            Controls.SetChildIndex(fpltoptools, Controls.GetChildIndex(pnTop));
        }

        private void spEx1_Resize(object sender, EventArgs e)
        {
            spEx1.Refresh();
        }

        /// <summary>
        /// After the outer splitter collapses, the inner splitter is redrawn first and then the
        /// video page is fitted to spEx3.Panel1's new client size.
        /// </summary>
        private void spEx1_OnClickCollapseButtonEnd(object sender, EventArgs e)
        {
            spEx3.Refresh();
            tabVideoPage_Panel2_Resize();
        }

        private void tabVideoPage_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Fits the video page's right panel to the split container after its size changed.
        /// </summary>
        private void tabVideoPage_Panel2_Resize()
        {
            // Using ClientSize makes the page fill the panel inside its border.
            tabVideoPage.Size = spEx3.Panel1.ClientSize;
            tabVideoPage.Panel2.Refresh();
        }

        /// <summary>
        /// With more than one screen the whole panel is redrawn as well, so every split window
        /// repaints; a single window relies on the page refresh alone.
        /// </summary>
        private void tabVideoPage_Panel2_Mup_Resize()
        {
            tabVideoPage_Panel2_Resize();
            if (wnds != null && wnds.ScreenNumber > 1) spEx3.Panel1.Refresh();
        }

        /// <summary>
        /// Closes the floating helper windows (colour, shape, line width and tool panels) that
        /// belong to the previous action.
        /// </summary>
        private void CloseOtherForm()
        {
            // Application.OpenForms lists forms of every type; only the four helper types are
            // touched, and they are hidden, not closed, so the same instances can be shown again.
            foreach (Form f in Application.OpenForms)
            {
                if (f is ColorForm || f is ShapeForm || f is DrawToolSetForm || f is FloatResultForm)
                {
                    // BeginInvoke queues each Hide for later instead of running it inside the loop
                    // over OpenForms.
                    f.BeginInvoke(new MethodInvoker(f.Hide));
                }
            }
        }

        /// <summary>
        /// Waits by checking the clock every 10 ms until the given seconds have passed; zero or a
        /// negative value returns at once. On the window's own thread each pass pumps messages, so
        /// any queued event handler may run inside this wait; on another thread it only sleeps.
        /// </summary>
        private void DelaySeconds(int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                // Only the window's own thread pumps its messages; another (the tag form's poll) just waits.
                if (!InvokeRequired) Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Sets every tool button inside the container back to unselected.</summary>
        private void FindControl(Control container)
        {
            // A null container does nothing; every child that has children is searched in turn, so
            // TipButtons in nested panels are cleared too, and other controls are left alone.
            if (container == null) return;
            foreach (Control c in container.Controls)
            {
                TipButton tb = c as TipButton;
                if (tb != null) tb.Selected = false;
                if (c.HasChildren) FindControl(c);
            }
        }

        private void plPage_AutoScroll(bool autoScroll)
        {
            // The chained assignment gives all four left pages the same AutoScroll value.
            plPage11.AutoScroll = plPage13.AutoScroll = plPage16.AutoScroll = plPage17.AutoScroll = autoScroll;
        }

        /// <summary>
        /// A page is selected here by bringing it to the front; with too few child controls nothing
        /// happens.
        /// </summary>
        private void TabPicMes_SelectedIndex_To_0()
        {
            if (TabPicMes.Controls.Count > 0) TabPicMes.Controls[0].BringToFront();
        }

        private void TabPicMes_SelectedIndex_To_1()
        {
            if (TabPicMes.Controls.Count > 1) TabPicMes.Controls[1].BringToFront();
        }

        #endregion

        #region start

        /// <summary>
        /// Second half of the start, on its own thread while Shown goes on: creates the folders
        /// the settings name and reads the calibration list.
        /// </summary>
        private void InitSoft()
        {
            try
            {
                // The picture folder and the video folder are each created when set and absent,
                // and an empty setting is skipped; CreateDirectory also creates any missing parent
                // folders.
                foreach (string dir in new[] { frame.PictureSavePath, frame.VideoSavePath })
                {
                    if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
                }
            }
            catch (Exception ex)
            {
                // A failure such as an invalid path is only written to the console, and the start
                // goes on.
                Console.WriteLine("InitSoft: " + ex.Message);
            }
        }

        /// <summary>
        /// Lays the window out for the mode IsImageMode holds: the ordinary layout (0) keeps the
        /// designer sizes; the enlarged touch layout (2) makes the tool rows taller.
        /// </summary>
        private void SetIsImageMode_1()
        {
            if (IsImageMode == 2)
            {
                this.TitleBarHeight = 50;
                fpltoptools.Height = 60;
            }
            SetUILangle();
            // The main splitter fills the client area below its own top, less one pixel at the
            // right and bottom and less boobheight: a 1000-pixel-high client with spEx1 at Y 80
            // and boobheight 40 gives 1000 - 80 - 1 - 40 = 879.
            spEx1.Size = new Size(this.ClientSize.Width - 1, this.ClientSize.Height - spEx1.Location.Y - 1 - boobheight);
        }

        /// <summary>
        /// Reads the USB cameras present into mListCamsInfo; a name given keeps only that camera.
        /// </summary>
        private void RefreshCamInfoList(string deviceName)
        {
            // The shared camera list is enumerated again before the copy, so mListCamsInfo holds
            // the devices present now.
            frame.listCams.Refresh();
            mListCamsInfo.Clear();
            foreach (CamUi cam in frame.listCams)
            {
                // An empty name keeps every camera; otherwise a camera matches when either its
                // DeviceName or its ComReadDeviceName equals the name exactly, case included.
                if (deviceName == "" || cam.DeviceName == deviceName || cam.ComReadDeviceName == deviceName)
                    mListCamsInfo.Add(cam);
            }
        }

        /// <summary>
        /// True when the two cameras of the twin set (bright field "bf_camera" and fluorescence
        /// "fl_camera") are both present.
        /// </summary>
        private bool IsTwoCameraVoid()
        {
            // Cameras are counted, not names: a camera whose two names both match counts once
            // because of the ||. Null names are tested as empty strings.
            int found = 0;
            foreach (CamUi cam in mListCamsInfo)
            {
                if (InPutCameraNameIsTwoCamera(cam.ComReadDeviceName ?? "") || InPutCameraNameIsTwoCamera(cam.DeviceName ?? "")) found++;
            }
            return found >= 2;
        }

        /// <summary>
        /// The camera serial check. No serial is known to this build, so no camera passes.
        /// </summary>
        private bool IsCheckSN_allow(string sn)
        {
            return false;
        }

        #endregion

        #region camera and screen menus

        /// <summary>
        /// All layout menu items route to SetScreenNumber; mn35Screen selects the three-window
        /// layout.
        /// </summary>
        private void mn1Screen_Click(object sender, EventArgs e) { mn1Screen_Click_void(); }
        private void mn2Screen_Click(object sender, EventArgs e) { mn2Screen_Click_void(); }
        private void mn4Screen_Click(object sender, EventArgs e) { mn4Screen_Click_void(); }
        private void mn6Screen_Click(object sender, EventArgs e) { SetScreenNumber(6); }
        private void mn9Screen_Click(object sender, EventArgs e) { SetScreenNumber(9); }
        private void mn35Screen_Click(object sender, EventArgs e) { SetScreenNumber(3); }
        // The split button opens its menu of layouts, as btDel opens mneraser in the same toolbar.
        private void btSpit9Screen_Click(object sender, EventArgs e)
        {
            // PointToScreen turns the toolbar's client-relative location into screen coordinates;
            // the menu then opens at the split button's right edge, level with the top of the
            // toolbar.
            Point point = PointToScreen(fpltoptools.Location);
            mn9split.Show(point.X + btSpit9Screen.Location.X + btSpit9Screen.Width, point.Y);
        }
        /// <summary>
        /// Both mn1Screen_Click_void and mn1Screen_Click_void_1215 select the single-window layout.
        /// </summary>
        private void mn1Screen_Click_void() { SetScreenNumber(1); }
        private void mn1Screen_Click_void_1215() { SetScreenNumber(1); }
        private void mn2Screen_Click_void() { SetScreenNumber(2); }
        private void mn4Screen_Click_void() { SetScreenNumber(4); }

        /// <summary>
        /// Sets the window count only when it differs, then makes sure the selected window still
        /// exists: with 4 windows and window 3 selected, switching to 2 selects window 0. Redrawing
        /// spEx3.Panel1 shows the new grid.
        /// </summary>
        private void SetScreenNumber(int n)
        {
            if (wnds.ScreenNumber != n) wnds.ScreenNumber = n;
            if (wnds.SelectedWindowIndex >= n) wnds.SelectedWindowIndex = 0;
            spEx3.Panel1.Refresh();
        }

        private void mnRightFullScreenActual_Click(object sender, EventArgs e) { SetFullScreenZoom(IPCamZoomMode.Actual); }
        private void mnRightFullScreenFitSizeScale_Click(object sender, EventArgs e) { SetFullScreenZoom(IPCamZoomMode.FitSizeScale); }
        private void mnRightFullScreenFitWidthScale_Click(object sender, EventArgs e) { SetFullScreenZoom(IPCamZoomMode.FitWidthScale); }

        /// <summary>
        /// Applies the zoom to the selected window's entry; no videoInfo, or an index past its end,
        /// leaves everything unchanged.
        /// </summary>
        private void SetFullScreenZoom(IPCamZoomMode mode)
        {
            if (videoInfo != null && wnds.SelectedWindowIndex < videoInfo.Length)
                videoInfo[wnds.SelectedWindowIndex].ZoomMode = mode;
        }

        /// <summary>
        /// The flag is cleared before the window is maximized again.
        /// </summary>
        private void mnRightFullScreenQuit_Click(object sender, EventArgs e)
        {
            IsVideoFullScreen = false;
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>The camera list: the menu btSelectIPcam builds, of the cameras found now.</summary>
        private void btCameraList_Click(object sender, EventArgs e)
        {
            // The page is shown first, then the list is read again with no name filter (every
            // camera), and the menu is built from that list.
            ShowLeftPage(plPage16);
            RefreshCamInfoList("");
            btSelectIPcam_Click_void();
        }

        private void btCamera_Click(object sender, EventArgs e)
        {
            // Only the status is recorded and the button highlighted; no camera is opened here.
            mTeacherStatus = TeacherStatus.Cammera;
            btCamera.Selected = true;
        }

        private void btTeacherCamera_Click(object sender, EventArgs e)
        {
            btTeacherCamera_Void();
        }

        /// <summary>
        /// The teacher camera's button; out of teacher mode the chosen network camera
        /// (mTeacherIPCam[0]) plays in the first video window, as MainForm.CameraVideoRecordButton.cs opens a Wi-Fi camera.
        /// </summary>
        private void btTeacherCamera_Void()
        {
            // The highlight follows IsTeacherCamera; in teacher mode, or when no teacher network
            // camera was found, nothing is opened.
            btTeacherCamera.Selected = IsTeacherCamera;
            if (IsTeacherCamera || mTeacherIPCam.Count == 0) return;
            // The first window is selected before the IP is set, so the address built below from
            // the selected window's player is the IP of hw_Players[0].
            wnds.SelectedWindowIndex = 0;
            hw_Players[0].IP = mTeacherIPCam[0].szIp;
            // The MJPEG source reads from that IP on a fixed port and path, and
            // OpenWiFiCameraVideoSource receives it with the first player's frame size.
            AForge.Video.MJPEGStream stream = new AForge.Video.MJPEGStream("http://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + ":18080/input.json");
            OpenWiFiCameraVideoSource(stream, hw_Players[0].nwidth, hw_Players[0].nheight);
        }

        /// <summary>
        /// A USB camera counts as previewing only when one is selected and its status is exactly
        /// Previewing.
        /// </summary>
        private bool IsUSBCamera_Previewing()
        {
            return selectedCam != null && selectedCam.VideoStatus == VideoStatus.Previewing;
        }

        private bool isUSBCameraFullScreen_Previewing()
        {
            return IsVideoFullScreen && IsUSBCamera_Previewing();
        }

        /// <summary>
        /// The panel is looked up by the current window index on each call, so call this after
        /// SelectedWindowIndex changes.
        /// </summary>
        private void RefreshSelectedPanel()
        {
            selectedPanel = wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex];
            selectedPanel.Refresh();
        }

        private void btVideoSetting_Click(object sender, EventArgs e)
        {
            ShowLeftPage(videoParam);
        }

        /// <summary>Shows the left panel's page of a tab button (spExleft.Panel1), filling the panel, and hides the other pages.</summary>
        private void ShowLeftPage(Control page)
        {
            // Every child of spExleft.Panel2 is hidden except the given page, which is docked to
            // fill and brought to the front; a control that is not a child of that panel leaves
            // every page hidden.
            foreach (Control c in spExleft.Panel2.Controls) c.Visible = c == page;
            page.Dock = DockStyle.Fill;
            page.BringToFront();
        }

        /// <summary>
        /// Mirror and flip share one toggle; the bool chooses which current value decides the new
        /// one.
        /// </summary>
        private void btFitMirrow_Click(object sender, MouseEventArgs e)
        {
            ToggleFlipMirror("MirrorControl", true);
        }

        private void btfitFilp_Click(object sender, MouseEventArgs e)
        {
            ToggleFlipMirror("FliprControl", false);
        }

        /// <summary>Turns the network camera's mirror or flip over, as DoctheLowerToolbar_bt180_Click does.</summary>
        private void ToggleFlipMirror(string key, bool mirror)
        {
            // With no network camera selected nothing is sent.
            if (string.IsNullOrEmpty(Pttp_IP_select)) return;
            string baseUrl = "http://" + Pttp_IP_select + "/cgi-bin/camerasetting_cgi?action=";
            // Both values are cleared before the read, so a failed read cannot leave values from
            // an earlier call behind; on failure nothing is set.
            filpValue = "";
            mirrorValue = "";
            // The current state is read first with a 2000 ms timeout, with the CameraUser and
            // CameraPassword login values as query parameters.
            if (!GetFilpMirror(baseUrl + "get&channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"), 2000, ref filpValue, ref mirrorValue)) return;
            string now = mirror ? mirrorValue : filpValue;
            // When the current value is open, in any case, the request sets close, otherwise open:
            // a mirror value of Open sends MirrorControl=close, and an empty value sends open.
            SetFilpMirror(baseUrl + "set&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword") + "&" + key + "=" + (now.ToLower() == "open" ? "close" : "open"), 2000, "", "");
        }

        private void btShow_Click(object sender, EventArgs e)
        {
            // The button toggles, and the splitter's first panel is shown or hidden to match it.
            btShow.Selected = !btShow.Selected;
            spEx1.Panel1.Visible = btShow.Selected;
        }

        /// <summary>The fifth tab button of the left panel: its page of the students' terminal controls (plPage17).</summary>
        private void btsystemsetting_Click(object sender, EventArgs e)
        {
            ShowLeftPage(plPage17);
        }

        private void btRighTop_tList_Click(object sender, EventArgs e)
        {
            // The list menu opens just below the button, aligned with its left edge.
            mnbtRighTop_tList.Show(btRighTop_tList, new Point(0, btRighTop_tList.Height));
        }

        private void btTraf_Click(object sender, EventArgs e)
        {
            // BeginInvoke queues the snapshot so it runs after the current click has returned,
            // with btSnapshot as its sender.
            this.BeginInvoke(new MethodInvoker(() => btSnapShot_Click(btSnapshot, EventArgs.Empty)));
        }

        private void FormMenubtBooth_Click(object sender, EventArgs e)
        {
            FormMenubooth();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // The button's caption becomes the current value of FrameIndexChanged_conut.
            button4.Text = FrameIndexChanged_conut.ToString();
        }

        private void button4_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void ckSetupMode_Checked(object sender, EventArgs e)
        {
            // btAllCameraSetDefParm is visible only while setup mode is checked.
            btAllCameraSetDefParm.Visible = ckSetupMode.Checked;
        }

        private void lbZoom_Display_VisibleChanged(object sender, EventArgs e)
        {
            // The zoom label is raised above the other controls whenever it appears.
            if (lbZoom_Display.Visible) lbZoom_Display.BringToFront();
        }

        private void KoPaVideoTezoom_ValueChaned(object sender, EventArgs e)
        {
            // Only a TrackEditBarEx sender updates the label, and the value shows as a percentage
            // such as 150%.
            TrackEditBarEx bar = sender as TrackEditBarEx;
            if (bar != null) lbZoom_Display.Text = bar.Value + "%";
        }

        private void KoPaVideoTezoom_MouseUp(object sender, MouseEventArgs e)
        {
            // The label hides when the mouse is released over the slider.
            lbZoom_Display.Visible = false;
        }

        private void treeDevices_EnabledChanged(object sender, EventArgs e)
        {
            // The tree's background is reset to the form's colour on every Enabled change, either
            // way.
            treeDevices.BackColor = this.BackColor;
        }

        private void treeDevices_GiveFeedback_1(object sender, GiveFeedbackEventArgs e)
        {
            treeDevices_GiveFeedback(sender, e);
        }

        private void treeDevices_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Dragging a device node starts a Move drag of that node.
            treeDevices.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void videoSourcePlayer1_NewFrame_1(object sender, ref Bitmap image)
        {
            // Passes the player's frames to the shared frame handler; because the bitmap is passed
            // by ref, that handler can replace it.
            videoSourcePlayer_NewFrame(sender, ref image);
        }

        private void showTime_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers raises Elapsed on pool threads, where calls may overlap, so the count
            // is raised with Interlocked.
            Interlocked.Increment(ref timercount);
        }

        private void btttime_MouseDown(object sender, MouseEventArgs e)
        {
            // Each press sets a one-second interval and starts the timer again; timercount is not
            // reset here.
            showTime.Interval = 1000;
            showTime.Start();
        }

        #endregion

        #region document list

        private void lvDoc_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, as copies; any other data shows the no-drop cursor.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void lvDoc_DragOver(object sender, DragEventArgs e)
        {
            // DragOver repeats the check, so the effect stays correct while the cursor moves over
            // the list.
            lvDoc_DragEnter(sender, e);
        }

        private void lvDoc_EnabledChanged(object sender, EventArgs e)
        {
        }

        private void lvDoc_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Dragging a list item out offers it as a copy.
            lvDoc.DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        private void panelEx2_DragEnter(object sender, DragEventArgs e)
        {
            // The panel around the list accepts drops by the same rule.
            lvDoc_DragEnter(sender, e);
        }

        private void richTextBox1_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file's path goes into the text box; further files are
            // ignored, and so is data that is not a file drop.
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0) txtInsertText.Text = files[0];
        }

        private void mnbtmnMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void lstbxFtpStats_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void record_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region drawing tools

        /// <summary>
        /// Levels 5, 6 and 7 give widths 10, 12 and 14.
        /// </summary>
        private void Doclinewidth5_Click(object sender, EventArgs e) { SetDocLineWidth(5); }
        private void Doclinewidth6_Click(object sender, EventArgs e) { SetDocLineWidth(6); }
        private void Doclinewidth7_Click(object sender, EventArgs e) { SetDocLineWidth(7); }

        /// <summary>
        /// Line width level n (width 2n) as Doclinewidth1..4_Click set it.
        /// </summary>
        private void SetDocLineWidth(int level)
        {
            int width = 2 * level;
            // By default the argument pair is (the current KodarwParam, argSetLineWidth); when
            // background colour is the current argument the pair becomes (argSetLineWidth,
            // argSetBackColor) instead.
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineWidth;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                oldArg = EDrawArgument.argSetLineWidth;
                newArg = EDrawArgument.argSetBackColor;
            }
            ToolStripMenuItem[] items = { fulltoolform.linewidth1, fulltoolform.linewidth2, fulltoolform.linewidth3, fulltoolform.linewidth4,
                fulltoolform.linewidth5, fulltoolform.linewidth6, fulltoolform.linewidth7 };
            // Only the chosen level gets the check mark: level 5 marks linewidth5 (index 4) and
            // blanks the other six items.
            for (int i = 0; i < items.Length; i++) items[i].Text = i + 1 == level ? "√" : "";
            List<AxKoDraw> targets = new List<AxKoDraw>();
            // Full screen, Wi-Fi document editing, or a single-window layout whose selected player
            // is hidden sends the width to every canvas in wnds.KoWindows and saves it as the
            // full-screen width; otherwise only MultipleScreen gets it and the document width is
            // saved. The saved value is the level, not the pixel width.
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible && this.wnds.ScreenNumber == 1))
            {
                this.frame.SaveDocFullScreenLineWith = level;
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) targets.Add(kodraw);
            }
            else
            {
                this.frame.SaveDocLineWith = level;
                targets.Add(this.MultipleScreen);
            }
            foreach (AxKoDraw kodraw in targets)
            {
                // Each canvas gets the argument pair first, then the same width under a fixed list
                // of further parameter codes.
                kodraw.KoSetParam((int)oldArg, (int)newArg, width);
                foreach (int p in new[] { 25, 24, VK_ESCAPE, 26, 28 }) kodraw.KoSetParam(p, 3, width);
                kodraw.KoSetParam(3, 0, width);
                kodraw.KoSetParam(49, 0, width);
            }
        }

        private void DocfulldrawTool2BtDrag_Click(object sender, EventArgs e)
        {
            // Mouse state 0 is set before the drag working mode, on MultipleScreen only.
            MultipleScreen.KoSetMouseState(0);
            MultipleScreen.KoSetWorkingMode((int)EWorkingMode.ewmDrawDrag);
        }

        private void DocfulldrawTool2BtSave_Click(object sender, EventArgs e)
        {
            FindControlSeting();
            DocSave();
        }

        private void DocfulldrawTool2BtShape_Click(object sender, EventArgs e)
        {
            MultipleScreen.KoSetEntityType((int)EEntityType.etRectangle);
        }

        private void DocfulldrawTool2Btcolor_Click(object sender, EventArgs e)
        {
            // Choosing colour only switches KodarwParam to foreground colour; the next
            // SetDocLineWidth then passes that value as its old argument.
            KodarwParam = EDrawArgument.argSetForeColor;
        }

        private void fulltoolformfulldrawTool2BtinsterFont_Click(object sender, EventArgs e)
        {
            MultipleScreen.KoSetEntityType((int)EEntityType.etText);
        }

        private void fulltoolformfulldrawTool2btmin_Click(object sender, EventArgs e)
        {
            // Moving the tool window to (-200, -200) at 5 by 5 pixels takes it off the screen
            // instead of minimizing it.
            MoveWindow(fulltoolform.Handle, -200, -200, 5, 5, true);
        }

        /// <summary>
        /// The text is read from the FullToolForm section each time the mouse enters, so a language
        /// change shows on the next hover; a sender that is not a control is ignored.
        /// </summary>
        private void ShowToolTip(object sender, string key)
        {
            Control c = sender as Control;
            if (c != null) PreviewResToolTip.SetToolTip(c, oLang.oReadLangFromIni("FullToolForm", key));
        }

        private void fulltoolformfulldrawTool2BtDrag_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_BtDrag"); }
        private void fulltoolformfulldrawTool2BtMeasure_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_BtMeasure"); }
        private void fulltoolformfulldrawTool2BtPencil_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_BtPencil"); }
        private void fulltoolformfulldrawTool2BtSave_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_BtSave"); }
        private void fulltoolformfulldrawTool2BtShape_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_BtShape"); }
        private void fulltoolformfulldrawTool2BtVideoFullScreenExit_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_BtVideoFullScreenExit"); }
        private void fulltoolformfulldrawTool2BtYingYuangbi_MouseEnte(object sender, EventArgs e) { ShowToolTip(sender, "Text_BtYingYuangbi"); }
        private void fulltoolformfulldrawTool2Btcolor_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_Btcolor"); }
        private void fulltoolformfulldrawTool2Bteraser_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_Bteraser"); }
        private void fulltoolformfulldrawTool2Btline_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_Btline"); }
        private void fulltoolformfulldrawTool2Btlinetype_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_Btlinetype"); }
        private void fulltoolformfulldrawTool2Btzhixian_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_Btzhixian"); }
        private void fulltoolformfulldrawTool2btmin_MouseEnter(object sender, EventArgs e) { ShowToolTip(sender, "Text_btmin"); }

        /// <summary>
        /// The press point, relative to the tool window, is kept as the offset that MouseMove
        /// subtracts.
        /// </summary>
        private void fulltoolform_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) m_FullToolSizeX = e.X;
            m_FullToolSizeY = e.Y;
        }

        private void fulltoolform_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // The window moves by the cursor's offset from the press point: pressing at (10, 5)
            // and moving to (30, 8) shifts it 20 pixels right and 3 down.
            fulltoolform.Location = new Point(fulltoolform.Left + e.X - m_FullToolSizeX, fulltoolform.Top + e.Y - m_FullToolSizeY);
        }

        private void fulltoolform_MouseUp(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
        }

        private void FullToolForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user only hides the tool window, so the same instance can be shown
            // again; closes for other reasons, such as the application ending, go ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                fulltoolform.Hide();
            }
        }

        private void pb_SSKDK0_MouseDown(object sender, MouseEventArgs e)
        {
            // The press point inside the picture box is kept as the drag offset, and dragging is
            // switched on.
            DrawWbRecMouseOff = e.Location;
            IsDrawWbRecMouse = true;
        }

        private void pb_SSKDK0_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsDrawWbRecMouse) return;
            // The box follows the cursor's offset from the press point, only while the flag set on
            // MouseDown is on.
            pb_SSKDK0.Location = new Point(pb_SSKDK0.Left + e.X - DrawWbRecMouseOff.X, pb_SSKDK0.Top + e.Y - DrawWbRecMouseOff.Y);
        }

        private void pb_SSKDK0_MouseUp(object sender, MouseEventArgs e)
        {
            IsDrawWbRecMouse = false;
        }

        /// <summary>
        /// The image has the same file name in the folder that SetIcoPath gives for the state and
        /// is loaded from embedded resources; Enter passes the hover state and Leave the normal
        /// state.
        /// </summary>
        private void SetHoverImage(TipButton bt, int stat, string image)
        {
            bt.ImageOver = Rs.GetEmbeddedResourceImage(SetIcoPath(stat) + image);
        }

        private void btPull_MouseEnter(object sender, EventArgs e) { SetHoverImage(btPull, opath.Index_cursor, "拉流.png"); }
        private void btPull_MouseLeave(object sender, EventArgs e) { SetHoverImage(btPull, opath.Index, "拉流.png"); }
        private void btPush_MouseEnter(object sender, EventArgs e) { SetHoverImage(btPush, opath.Index_cursor, "推流.png"); }
        private void btPush_MouseLeave(object sender, EventArgs e) { SetHoverImage(btPush, opath.Index, "推流.png"); }
        private void btsave_MouseEnter(object sender, EventArgs e) { SetHoverImage(btsave, opath.Index_cursor, "保存.png"); }
        private void btsave_MouseLeave(object sender, EventArgs e) { SetHoverImage(btsave, opath.Index, "保存.png"); }
        private void btSetFont_MouseEnter(object sender, EventArgs e) { SetHoverImage(btSetFont, opath.Index_cursor, "字体.png"); }
        private void btSetFont_MouseLeave(object sender, EventArgs e) { SetHoverImage(btSetFont, opath.Index, "字体.png"); }

        #endregion

        #region helpers the partials call

        /// <summary>The colour as a Windows COLORREF (0x00BBGGRR).</summary>
        private uint GetCustomColor(Color color)
        {
            // Red goes in the low byte and alpha is dropped: RGB(255, 128, 0) gives 0x000080FF.
            return (uint)(color.R | (color.G << 8) | (color.B << 16));
        }

        private int GetRandomSeed()
        {
            // Four bytes from the cryptographic generator are read as an Int32, so the seed may be
            // negative or zero; each call creates and disposes its own generator.
            byte[] bytes = new byte[4];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) rng.GetBytes(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

        private float StringToFloat(string s)
        {
            float f;
            // The invariant culture makes "1.5" read as 1.5 whatever the system locale; a failed
            // parse returns 0, since TryParse sets the out value to 0.
            float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f);
            return f;
        }

        /// <summary>
        /// The mode argument is not used; this overload forwards to the three-argument
        /// KiResizeImage.
        /// </summary>
        public static Bitmap KiResizeImage(Bitmap bmp, int newW, int newH, int mode)
        {
            return KiResizeImage(bmp, newW, newH);
        }

        // The camera's frame is handed to the publisher (which copies it, as the relay's UsbCamera_Image frees it after posting)
        // in unmanaged memory: the block of the frame before is freed when the next is taken.
        private IntPtr postedPlane;
        /// <summary>
        /// Only one block is live at a time, so the pointer returned becomes invalid on the next
        /// call and must not be used after it. FreeHGlobal on the initial zero pointer does
        /// nothing.
        /// </summary>
        private IntPtr BytesToIntPtr(byte[] bytes)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(postedPlane);
            IntPtr p = postedPlane = System.Runtime.InteropServices.Marshal.AllocHGlobal(bytes.Length);
            System.Runtime.InteropServices.Marshal.Copy(bytes, 0, p, bytes.Length);
            return p;
        }

        /// <summary>White-balance gain: the camera's ushort (1.0 = 0x100) as a bar value 0..1000.</summary>
        private int mAWBUshortToInt(ushort value)
        {
            // Scales the whole ushort range to 0..1000: 0xFFFF gives 1000 and 0x8000 gives 500,
            // since 32768 * 1000 / 65535 truncates to 500. The product is computed in int, which
            // holds 65535 * 1000.
            return value * 1000 / 0xFFFF;
        }

        /// <summary>
        /// Bar values are clamped to 0..1000 before scaling back, so anything outside gives 0 or
        /// 0xFFFF. A round trip can lose a step to integer division: 500 gives 32767, and 32767
        /// gives back 499.
        /// </summary>
        private ushort mAWBIntToUshort(int value)
        {
            if (value < 0) value = 0;
            if (value > 1000) value = 1000;
            return (ushort)(value * 0xFFFF / 1000);
        }

        /// <summary>
        /// Returns the index of the first network camera assigned to the given screen number, or -1
        /// when none is; with duplicates the lowest index wins.
        /// </summary>
        private int GetSelectIPCamIndex(int screenNo)
        {
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                if (mIPCamApc[i].ScreenNo == screenNo) return i;
            }
            return -1;
        }

        /// <summary>
        /// Saves the Enabled state of the controls that recording disables, so
        /// Record_SetAllEnabledTobefore can restore it; it must run before Record_SetAllEnabled, or
        /// the restore brings back the disabled state.
        /// </summary>
        private void Record_GetbeforeAllEnabled()
        {
            before_btSnapshot = btSnapshot.Enabled;
            before_btRecord = btRecord.Enabled;
            before_btSetting = btSetting.Enabled;
            before_btCameraList = btCameraList.Enabled;
            before_btFileManageForm = btFileManageForm.Enabled;
            before_cbPreRes_Enabled = cbPreRes.Enabled;
            before_cbPreFormat_Enabled = cbPreFormat.Enabled;
        }

        private void Record_SetAllEnabled(bool enabled)
        {
            // btRecord is saved and restored but not set here, so the record button keeps whatever
            // state it had.
            btSnapshot.Enabled = btSetting.Enabled = btCameraList.Enabled = btFileManageForm.Enabled = enabled;
            cbPreRes.Enabled = cbPreFormat.Enabled = enabled;
        }

        private void Record_SetAllEnabledTobefore()
        {
            btSnapshot.Enabled = before_btSnapshot;
            btRecord.Enabled = before_btRecord;
            btSetting.Enabled = before_btSetting;
            btCameraList.Enabled = before_btCameraList;
            btFileManageForm.Enabled = before_btFileManageForm;
            cbPreRes.Enabled = before_cbPreRes_Enabled;
            cbPreFormat.Enabled = before_cbPreFormat_Enabled;
        }

        private void IsHanYeizhoIng(bool running)
        {
            picLoading.Visible = running;
        }

        /// <summary>Teacher messages received on listenPort, kept as text for the send workers.</summary>
        private void UdpListenCB(int bufSize, byte[] buf, string remoteIp, ushort remotePort)
        {
            // Messages are dropped until mRecvBuf.datas exists; the list is locked because this
            // callback and the send workers use it from different threads.
            if (mRecvBuf.datas == null) return;
            // Only the first bufSize bytes are decoded as UTF-8; the rest of the buffer is
            // ignored.
            lock (mRecvBuf.datas) mRecvBuf.datas.Add(System.Text.Encoding.UTF8.GetString(buf, 0, bufSize));
        }

        private class UdpRecvData
        {
            public List<string> datas;
        }

        /// <summary>
        /// Ends the pending receive and at once starts the next one on the same client, so one
        /// BeginReceive keeps a receive loop going; closing the client makes EndReceive throw
        /// ObjectDisposedException, which ends the loop quietly.
        /// </summary>
        private void Received(IAsyncResult ar)
        {
            UdpClient client = (UdpClient)ar.AsyncState;
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                byte[] data = client.EndReceive(ar, ref remote);
                client.BeginReceive(new AsyncCallback(Received), client);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Camera_Received(IAsyncResult ar)
        {
            // Camera replies use the same receive loop.
            Received(ar);
        }

        #endregion

        #region dialogs MainForm opens

        /// <summary>
        /// Font of the app on the form and its controls, and the captions the language file holds
        /// for them under the form's section (Text_&lt;form&gt; and Text_&lt;control&gt;).
        /// </summary>
        private void InitFormTexts(Form form, string section, string formKey)
        {
            // The font is set first, then the title from Text_<formKey> and each top-level
            // control's caption from Text_<control name>; a missing entry keeps the current text,
            // and controls nested inside panels are not visited.
            form.Font = frame.CurFont;
            string title = oLang.oReadLangFromIni(section, "Text_" + formKey);
            if (!string.IsNullOrEmpty(title)) form.Text = title;
            foreach (Control c in form.Controls)
            {
                c.Font = frame.CurFont;
                string text = oLang.oReadLangFromIni(section, "Text_" + c.Name);
                if (!string.IsNullOrEmpty(text)) c.Text = text;
            }
        }

        /// <summary>
        /// The settings dialog: captions, the settings in force in its controls (so that OK, which
        /// ExecuteAdSetting applies, rewrites only what was changed), and its buttons joined to
        /// their handlers.
        /// </summary>
        private void AdtSettingformInit()
        {
            // Captions come first, then the settings in force are loaded into the controls, then
            // the buttons are wired.
            InitFormTexts(AdtSettingform, "AdSetForm", "AdtSettingform");
            // Removing the handler before adding it keeps exactly one FormClosing handler however
            // often this runs.
            AdtSettingform.FormClosing -= AdtSettingform_FormClosing;
            AdtSettingform.FormClosing += AdtSettingform_FormClosing;
            // One chained assignment gives the four folder boxes, the saved compare value and the
            // four folder fields the same PictureSavePath read from the ini; the rightmost
            // assignment runs first, so every target receives the string read.
            AdtSettingform.txtAdSnapOcrDir.Text = AdtSettingform.txtAdSnapPicDir.Text = AdtSettingform.txtAdSnapPdfDir.Text = AdtSettingform.txtAdRecordFileDir.Text = IsOld_AdtSettingform_txtAdSnapPicDir_Text = pidDir = pdfDir = recordDir = ocrDir = oLang.oReadStringFromIni("AdsetForm", "PictureSavePath", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            // The box index is the file's position in this list; a file name not in it gives -1,
            // which clears the selection.
            AdtSettingform.cbLanguage.SelectedIndex = Array.IndexOf(new[] { "0x0804.ini", "0x0409.ini", "0x0404.ini", "0x0411.ini", "0x0419.ini", "0x0416.ini", "0x040A.ini" }, frame.LangFileName);
            AdtSettingform.cbSanpShotFromat.SelectedItem = AppSetZentatoId.Variables.SanpShotFormat;
            // Index 0 means snapshot sound on, 1 means off.
            AdtSettingform.cbSnapShotAudio.SelectedIndex = AppSetZentatoId.Variables.IsSanpShotAudio ? 0 : 1;
            // The message-save box is loaded only when hudong_mode is 0.
            if (hudong_mode == 0) AdtSettingform.cbMsgSave.SelectedIndex = AppSetZentatoId.Variables.MsgSaveMode;
            AdtSettingform.cbRecordTime.SelectedIndex = Rd_RecrodTimeMode;
            AdtSettingform.cb1920_30And60.SelectedIndex = AdtSettingform_cb1920_30And60_SelectedIndex;
            AdtSettingform.autoTimeSet.Text = frame.AutoTimeSet;
            AdtSettingform.ckSetupMode.Checked = IsAddIPadMode;
            AdtSettingform.ckCloseApp_ClearFile.Checked = IsCloseApp_ClearFile;
            AdtSettingform.btAdSetOK.Click += btAdSetOK_Click;
            AdtSettingform.btAdSetApply.Click += btAdSetApply_Click;
            AdtSettingform.btAdSetCancel.Click += btAdSetCancel_Click;
            AdtSettingform.btPage_Setting.Click += AdtSettingform_btPage_Setting_Click;
            AdtSettingform.btPage_About.Click += AdtSettingform_btPage_About_Click;
            AdtSettingform.btNetWorkTest.Click += AdtSettingform_btNetWorkTest_Click;
            AdtSettingform.btSetMotorPos.Click += AdtSettingform_btSetMotorPos_Click;
            AdtSettingform.lbMCUVersion.MouseDown += lbMCUVersion_MouseDown;
            // All four Browse buttons share one handler.
            foreach (TipButton bt in new[] { AdtSettingform.btAdSnapPicDirBrowse, AdtSettingform.btAdSnapPdfDirBrowse, AdtSettingform.btAdSnapOcrDirBrowse, AdtSettingform.btAdRecordDirBrowse })
                bt.Click += OnBtDirBrowse;
        }

        private void GlassQmPassWordFormInit(int mode)
        {
            InitFormTexts(glassQmPassWordform, "GlassQmPassWordForm", "glassQmPassWordform");
            glassQmPassWordform.btOK.Click += glassQmPassWordformbtOK_Click;
            glassQmPassWordform.btCancel.Click += glassQmPassWordformbtCancel_Click;
        }

        /// <summary>
        /// These dialog inits only apply font and captions; the section and form key choose the ini
        /// entries.
        /// </summary>
        private void KeMuFormInit()
        {
            InitFormTexts(KeMuform, "KeMuForm", "KeMuform");
        }

        private void DownLoadListFromInit()
        {
            InitFormTexts(DownLoadListform, "DownLoadListForm", "DownLoadListform");
        }

        private void Form1ssssInint()
        {
            InitFormTexts(form1ssss, "Form1ssss", "form1ssss");
        }

        private void KoPaVideoQscanInit()
        {
            InitFormTexts(Qscan, "KoPavideoQScan", "Qscan");
        }

        /// <summary>
        /// Captions of the calibration form, and its buttons, list and fields joined to their handlers in MainForm.CalibrationList.cs; the
        /// list holds the calibrations the canvas keeps, one row each as BtDoccfAdd_Click adds them.
        /// </summary>
        private void CalibrationSetting()
        {
            // The form's captions come first, then its handlers, then the list rows.
            InitFormTexts(cf, "CalibrationForm", "cf");
            cf.BtDoccfAdd.Click += BtDoccfAdd_Click;
            cf.BtDoccfEdit.Click += BtDoccfEdit_Click;
            cf.btDocOK.Click += btDocOK_Click;
            cf.btInPutDiaoDin.Click += btInPutDiaoDin_Click;
            cf.btOutPutDiaoDin.Click += btOutPutDiaoDin_Click;
            cf.dataGV.SelectedIndexChanged += dataGV_SelectedIndexChanged;
            cf.cfleangth.KeyPress += cfleangth_KeyPress;
            cf.cfPix.KeyPress += cfPix_KeyPress;
            cf.FormClosed += cf_FormClosed;
            // "selected,count" then "id,pixels,length,decimals,unit,name,width,height,remark" a line, as btDocOK_Click reads it.
            string[] lines = wnds.KoWindows[0].KoGetDemarcate().Split('\n');
            // Starting at 1 skips the selected,count header, and stopping before the last piece
            // skips what follows the final newline: a header, two records and a trailing newline
            // split into four pieces and add two rows.
            for (int i = 1; i < lines.Length - 1; i++)
            {
                string[] f = lines[i].Split(',');
                int unit;
                // A unit field that is a valid index into cfunit's items shows that item's text;
                // anything else, such as a non-number or an index past the list, shows as written.
                string unitText = int.TryParse(f[4], out unit) && unit >= 0 && unit < cf.cfunit.Items.Count ? cf.cfunit.Items[unit].ToString() : f[4];
                // The columns are id, name, length (parsed with the invariant culture, 0 if
                // unreadable), pixels, unit, remark and decimals.
                cf.dataGV.Items.Add(new ListViewItem(new[] { f[0], f[5], StringToFloat(f[2]).ToString(), f[1], unitText, f[8], f[3] }));
            }
        }

        #endregion

        #region drawing surfaces and recorder

        private void KoStartAnyScreenDrawSize()
        {
            // The whole-screen canvas covers the bounds of the monitor showing the form, with a
            // source area of the same size at the origin.
            Rectangle r = Screen.FromControl(this).Bounds;
            MultipleScreen.KoStartAnyVideoDraw(0, 0, r.Width, r.Height, 0, 0, r.Width, r.Height);
        }

        private void KoStartVideoDrawSize()
        {
            Control player = wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex];
            // The selected player's client area, in screen coordinates, sets where the overlay
            // canvas draws; the second rectangle starts at 0,0 with the same size.
            Rectangle r = player.RectangleToScreen(player.ClientRectangle);
            VideoDraw.KoStartAnyVideoDraw(r.X, r.Y, r.Width, r.Height, 0, 0, r.Width, r.Height);
        }

        private void SetCorrosNoDisplay()
        {
            btCorross.Selected = false;
            MultipleScreen.KoShowCrossRule(0);
        }


        private void SetMesureFlag()
        {
            MultipleScreen.KoUpdateAllEntity((int)KO_SELECTED_STATE.FIT_OR_LOCKED);
        }

        private void refleshDemarcate()
        {
            // Keeps the canvas's current calibration text in strDemarcate.
            strDemarcate = MultipleScreen.KoGetDemarcate();
        }

        private void deleteSample(int id)
        {
            // The calibration is removed by id from MultipleScreen and from each video canvas, so
            // every surface drops it.
            MultipleScreen.KoRemoveDemarcate(id);
            foreach (AxKoDraw kd in wnds.KoWindows) kd.KoRemoveDemarcate(id);
        }

        private void DocEventProc(FrameClass frame)
        {
            // Runs the refresh menu handler with null arguments, so that handler must not rely on
            // its sender or event arguments.
            mnRightrefresh_Click(null, null);
        }

        private void VideoPrint()
        {
            frame.IsVideoPrint = false;
            printDt1.Print();
        }

        /// <summary>
        /// The normal cut and the full-screen cut both take a snapshot from the selected camera in
        /// the same way.
        /// </summary>
        private void CutImageWithDll()
        {
            frame.SelectedCam.SnapShot();
        }

        private void CutImageFullScreenWithDll()
        {
            frame.SelectedCam.SnapShot();
        }

        #endregion

        #region network camera (HTTP CGI, as HttpGetWB and HttpSetCameraSetting)

        private string HttpCgi(string url)
        {
            Glabal.SetAllowUnsafeHeaderParsing(true);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            // Each request is a single HTTP/1.0 GET with keep-alive off and a 2000 ms timeout; a
            // timeout or an error status throws a WebException out to the caller.
            request.KeepAlive = false;
            request.ProtocolVersion = HttpVersion.Version10;
            request.Timeout = 2000;
            // The reader detects the encoding from a byte-order mark and otherwise reads UTF-8.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), true))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Returns the trimmed text after the first line that starts with key=, or null when no
        /// line does: "AeTime=500\r" gives "500", since Trim removes the carriage return. Matching
        /// is case-sensitive, and the '=' keeps a key from matching a longer key it is a prefix of.
        /// </summary>
        private static string CgiValue(string result, string key)
        {
            foreach (string line in result.Split('\n'))
            {
                if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1).Trim();
            }
            return null;
        }

        private bool HttpGetExp(string sIP, ref byte isAEC, ref uint expValue, ref uint wExpTimeMax, ref int maxExpTime, ref int expTimeS)
        {
            try
            {
                string r = HttpCgi($"http://{sIP}/cgi-bin/aeparam_cgi?action=get&user={Login("CameraUser")}&pwd={Login("CameraPassword")}");
                // A missing AutoAe counts as auto; auto gives isAEC 0 and any other value gives 1.
                isAEC = (byte)((CgiValue(r, "AutoAe") ?? "auto").ToLower() == "auto" ? 0 : 1);
                // A missing or unreadable number becomes 0, since TryParse sets its out value to 0
                // on failure.
                uint.TryParse(CgiValue(r, "AeTime"), out expValue);
                uint.TryParse(CgiValue(r, "AeTimeMax"), out wExpTimeMax);
                int.TryParse(CgiValue(r, "MaxExpTime"), out maxExpTime);
                int.TryParse(CgiValue(r, "ExpTimeS"), out expTimeS);
                // True means the request succeeded, even when some values were absent.
                return true;
            }
            catch (Exception ex)
            {
                // A failed request is logged and reported as false, and the ref values keep what
                // they had.
                writeLog(ex.ToString());
                return false;
            }
        }

        private bool HttpSetExp(string sIP, int isAEC, long expValue)
        {
            try
            {
                // isAEC 0 sends AutoAe=auto and any other value manual, the reverse of the read in
                // HttpGetExp; the reply body is not checked.
                HttpCgi($"http://{sIP}/cgi-bin/aeparam_cgi?action=set&user={Login("CameraUser")}&pwd={Login("CameraPassword")}&AutoAe={(isAEC == 0 ? "auto" : "manual")}&AeTime={expValue}");
                return true;
            }
            catch (Exception ex)
            {
                writeLog(ex.ToString());
                return false;
            }
        }

        private int HttpGetFrameRate()
        {
            try
            {
                int fps;
                // Reads the selected camera's FrameRate; a missing value and a failed request both
                // give 0.
                int.TryParse(CgiValue(HttpCgi($"http://{Pttp_IP_select}/cgi-bin/videoparam_cgi?action=get&user={Login("CameraUser")}&pwd={Login("CameraPassword")}"), "FrameRate"), out fps);
                return fps;
            }
            catch (Exception ex)
            {
                writeLog(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Sends the camera's factory reset and reads back every parameter the reset gave.
        /// </summary>
        private bool HttpSetAppCameraParamsAll_To_Defulat(string sIP, DVS_MACHINE_TYPE type, ref byte isAEC, ref uint expValue, ref uint wExpTimeMax,
            ref byte isAwb, ref ushort wbR, ref ushort wbG, ref ushort wbB, ref byte brightness, ref int hue, ref byte contrast, ref byte sharpness,
            ref byte gamma, ref byte saturation, ref byte autoBlc, ref byte blcLevel, ref byte antiFog, ref byte agcLevel, string wanCameraIP)
        {
            try
            {
                // The default action is sent first, then every parameter is read back through
                // HttpGetVideoParamsALl into the caller's refs; the four values with no ref
                // parameter here are read into locals and dropped.
                HttpCgi($"http://{sIP}/cgi-bin/videoparam_cgi?action=default&user={Login("CameraUser")}&pwd={Login("CameraPassword")}");
                byte maxBrightness = 0, gain = 0;
                int maxExp = 0, expS = 0;
                return HttpGetVideoParamsALl(sIP, ref isAEC, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB, ref brightness, ref maxBrightness,
                    ref hue, ref contrast, ref sharpness, ref gamma, ref saturation, ref autoBlc, ref blcLevel, ref antiFog, ref agcLevel, ref maxExp, ref expS, ref gain,
                    true, wanCameraIP);
            }
            catch (Exception ex)
            {
                writeLog(ex.ToString());
                return false;
            }
        }

        private void ResetDefaultParametersForWifiDevice()
        {
            // Resets the selected network camera and stores the values read back in the form's
            // fields; with no camera selected nothing happens.
            if (string.IsNullOrEmpty(Pttp_IP_select)) return;
            HttpSetAppCameraParamsAll_To_Defulat(Pttp_IP_select, Pttp_DVS_MACHINE_TYPE_select, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG,
                ref wbB, ref BRIGHTNESS, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL, "0");
        }

        /// <summary>Auto exposure and auto white balance boxes back to the camera's state.</summary>
        private void ResetCkExposureAndckWb_nothread()
        {
            // A value of 0 means auto, as HttpGetExp sets it, so 0 checks the box.
            videoParam.CkExposure.Checked = isAec == 0;
            videoParam.CkWb.Checked = isAwb == 0;
        }

        private void ResetCkExposureAndckWb()
        {
            // A short-lived background thread only queues the update back to the UI thread with
            // BeginInvoke.
            new Thread(() => this.BeginInvoke(new MethodInvoker(ResetCkExposureAndckWb_nothread))) { IsBackground = true }.Start();
        }

        private void IPCamSetToUDP(string ip)
        {
            try
            {
                // Sets Protocol=udp in the camera's network parameters; a failure is only logged.
                HttpCgi($"http://{ip}/cgi-bin/netparam_cgi?action=set&user={Login("CameraUser")}&pwd={Login("CameraPassword")}&Protocol=udp");
            }
            catch (Exception ex)
            {
                writeLog(ex.ToString());
            }
        }

        /// <summary>
        /// The search SearchesCameraVoid makes once per network card: the SDK started on this machine's address on the
        /// camera network (HostIP: [Network] LocalIP, or the card SearchNetworkCards found there), the cameras it finds
        /// reported through mEnumCallback; then the cameras known are set to UDP.
        /// </summary>
        private void IPCamAPkkTOoUDP()
        {
            mOnvifLib.Startup((uint)this.Handle, WM_RunningFindNewIPCam, 0, 0, 0, HostIP.ToString());
            // Enumeration is given 500 and reports each device through mEnumCallback; the UDP
            // switch then goes to each camera in mIPCamApc as one blocking request of up to 2000
            // ms each.
            mOnvifLib.EnumDevices2(500, mEnumCallback);
            foreach (IPCam cam in mIPCamApc) IPCamSetToUDP(cam.szIp);
        }

        /// <summary>The 1200 network camera's work mode (bright field, green, dark field) as read into NetWorkPan.</summary>
        private int s_NetWorkworkmode_toBF_RD_GDvalue()
        {
            return NetWorkPan;
        }

        private void ssss_NetWorkCamer12000APP_chdisplay_value()
        {
            // Exactly one of the three boxes is checked for modes 0, 1 and 2; any other value
            // unchecks all three.
            videoParam.ChRd1_BF_RD_GD.Checked = NetWorkCamera1200WorkMode == 0;
            videoParam.ChRd2_BF_GN.Checked = NetWorkCamera1200WorkMode == 1;
            videoParam.ChRd3_DF.Checked = NetWorkCamera1200WorkMode == 2;
        }

        private void ChRd2_BF_GN_CheckedChanged(object sender, EventArgs e)
        {
            // Only the box that becomes checked acts, so the uncheck event of the box before does
            // nothing.
            if (videoParam.ChRd2_BF_GN.Checked) SetNetWorkCameraWorkMode(1);
        }

        private void ChRd3_DF_CheckedChanged(object sender, EventArgs e)
        {
            if (videoParam.ChRd3_DF.Checked) SetNetWorkCameraWorkMode(2);
        }

        private void SetNetWorkCameraWorkMode(int mode)
        {
            // The three handlers are detached while the boxes are updated, so setting Checked here
            // does not call this method again, and attached again at the end.
            videoParam.ChRd1_BF_RD_GD.CheckedChanged -= ChRd1_BF_RD_GD_CheckedChanged;
            videoParam.ChRd2_BF_GN.CheckedChanged -= ChRd2_BF_GN_CheckedChanged;
            videoParam.ChRd3_DF.CheckedChanged -= ChRd3_DF_CheckedChanged;
            NetWorkCamera1200WorkMode = mode;
            ssss_NetWorkCamer12000APP_chdisplay_value();
            // A selected USB camera gets the mode through its Pan control, after a fixed Aperture
            // value; otherwise the selected network camera gets it as the Iris video parameter;
            // with neither, only the boxes change.
            if (selectedCam != null)
            {
                selectedCam.Aperture.Val = 0x00070832;
                selectedCam.Pan.Val = mode;
            }
            else if (!string.IsNullOrEmpty(Pttp_IP_select))
            {
                HttpSetVideoParameter(Pttp_IP_select, Adjvideoparameter.Iris, mode);
            }
            videoParam.ChRd1_BF_RD_GD.CheckedChanged += ChRd1_BF_RD_GD_CheckedChanged;
            videoParam.ChRd2_BF_GN.CheckedChanged += ChRd2_BF_GN_CheckedChanged;
            videoParam.ChRd3_DF.CheckedChanged += ChRd3_DF_CheckedChanged;
        }

        #endregion

        #region threads started by the partials

        private void Tread_oomRunTimeo()
        {
            ZoomRunTime.Restart();
        }

        private void Tread_sendemail()
        {
            // Invoke blocks this thread until SendEmail has run on the UI thread.
            this.Invoke(new MethodInvoker(SendEmail));
        }

        private void OnKodrawRefresh_void()
        {
            // Redraws the canvas on the UI thread, so this can be called from any thread.
            this.BeginInvoke(new MethodInvoker(() => MultipleScreen.Refresh()));
        }

        private void USBCamera1200_GetVideoParam_void()
        {
            if (selectedCam == null) return;
            // With a USB camera selected, the auto exposure and white balance boxes are refreshed
            // on the UI thread.
            this.BeginInvoke(new MethodInvoker(ResetCkExposureAndckWb_nothread));
        }

        private void USBCamera1200_ImageOK_void()
        {
            IsCheckUSBCamera1200_ImageOK = true;
        }

        private void WiFiCamera_UDP_()
        {
            IPCamAPkkTOoUDP();
        }

        /// <summary>
        /// While the push runs (the stop click aborts it), tells the students the stream again
        /// every 7 seconds with the push's start packet (0, 130, 1, 0, then the URLs, the
        /// full-screen flag and the picture's size as they are now), so a student that joins late
        /// or missed the first three still finds the stream, as BlackScreen_Timer_oThread does for
        /// the black screen.
        /// </summary>
        private void Push_Timer_oThread()
        {
            // The buffer is cleared and refilled each round; since each round waits first, the
            // first resend comes 7 seconds after the start, and on this worker thread the wait
            // only sleeps.
            List<byte> mSendBuf = new List<byte>();
            while (true)
            {
                DelaySeconds(7);
                mSendBuf.Clear();
                mSendBuf.AddRange(new byte[] { 0, 130, 1, 0 });
                // After the 4-byte head come, in UTF-8, the URLs, '#', the full-screen flag as
                // True or False, then '*' width '*' height of the selected window's video, as in
                // url#True*1920*1080.
                mSendBuf.AddRange(System.Text.Encoding.UTF8.GetBytes(mTeacherAndStaduURL + "#" + IsVideoFull_Psuhing.ToString()
                    + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth.ToString()
                    + "*" + videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight.ToString()));
                mUdp.Send(mSendBuf.ToArray());
            }
        }

        private void QscanDataThread()
        {
        }

        /// <summary>
        /// Gives the network cameras a few seconds to answer; when none did, the loading picture
        /// is taken down.
        /// </summary>
        private void noFindIPcam99_oThread()
        {
            // Waits 3 seconds, then hides the loading picture only when neither list found a
            // camera and the window still has a handle.
            Thread.Sleep(3000);
            if (mIPCamApc.Count == 0 && mTeacherIPCam.Count == 0 && this.IsHandleCreated)
                this.BeginInvoke(new MethodInvoker(() => picLoading.Visible = false));
        }

        /// <summary>
        /// The chat's picture (an emoji when Str_SendFile_mode is 1, Send_file_name in
        /// toWorkHomeOpenFileDialog's folder) to every student, as SendFile sends homework, then
        /// shown in the chat (WM_CREAT_TEXT, which nothing else posts).
        /// </summary>
        private void Str_SendFile()
        {
            // ToArray copies the list, so students joining or leaving during the sends do not
            // disturb the loop; entries without an IP are skipped.
            foreach (Phone student in PhoneList.ToArray())
            {
                if (student == null || string.IsNullOrEmpty(student.Phone_IP)) continue;
                sendfile_to_app s_c = new sendfile_to_app();
                s_c.to_send = student;
                s_c.name = Send_file_name + "#老师#";
                s_c.filename = toWorkHomeOpenFileDialog.FileName;
                // Each student gets its own sender object, and main() is called for each in turn.
                s_c.main();
            }
            // SendMessage waits until the window has handled WM_CREAT_TEXT, so the chat entry is
            // shown before this returns.
            SendMessage(this.Handle, WM_CREAT_TEXT, 0, 0);
        }

        #endregion

        #region remaining handlers

        private void Docmeasure_Load(object sender, EventArgs e)
        {
            // Filling the box on load reuses the DropDown handler.
            Docmeasure_cbSelsetDiaoDin_DropDown(sender, e);
        }

        /// <summary>Fills the calibration box from the calibration form's list.</summary>
        private void Docmeasure_cbSelsetDiaoDin_DropDown(object sender, EventArgs e)
        {
            // The box is rebuilt from the calibration form's name column each time it opens, and
            // the earlier choice stays when an equal name is still there; without the calibration
            // form nothing changes.
            if (cf == null) return;
            object selected = Docmeasure.cbSelsetDiaoDin.SelectedItem;
            Docmeasure.cbSelsetDiaoDin.Items.Clear();
            foreach (ListViewItem item in cf.dataGV.Items) Docmeasure.cbSelsetDiaoDin.Items.Add(item.SubItems[1].Text);
            if (selected != null && Docmeasure.cbSelsetDiaoDin.Items.Contains(selected)) Docmeasure.cbSelsetDiaoDin.SelectedItem = selected;
        }

        private void Docmeasure_cbSelsetDiaoDin_SelectedIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index is used as a row index, which holds because the box was filled from
            // those rows in order.
            if (cf == null || Docmeasure.cbSelsetDiaoDin.SelectedIndex < 0 || Docmeasure.cbSelsetDiaoDin.SelectedIndex >= cf.dataGV.Items.Count) return;
            int id;
            // A row whose id is not a number is ignored; otherwise the id becomes current on
            // MultipleScreen and on every video canvas, then the entities are updated.
            if (int.TryParse(cf.dataGV.Items[Docmeasure.cbSelsetDiaoDin.SelectedIndex].SubItems[0].Text, out id))
            {
                DocIdflag = id;
                MultipleScreen.KoSetDemarcate(id);
                foreach (AxKoDraw kd in wnds.KoWindows) kd.KoSetDemarcate(id);
                SetMesureFlag();
            }
        }

        /// <summary>Whether the chosen calibration may be the default one: a sample row cannot be.</summary>
        private bool SetDefaultDiaoDin_NoDel(ListViewItem item)
        {
            // A null item, or a row named exactly Sample, is refused.
            return item != null && item.SubItems[1].Text != "Sample";
        }

        private void QscanDataForm_SetWindowMode(IPCamZoomMode mode, int width, int height, Control main, Control view)
        {
            // The view keeps the picture's aspect inside the main panel: fit to width, or actual size.
            Size size = mode == IPCamZoomMode.FitWidthScale && width > 0 ? new Size(main.ClientSize.Width, main.ClientSize.Width * height / width) : new Size(width, height);
            // Fit to width: a 1280 x 720 picture in an 800-wide panel gets 800 x 450; a width of 0
            // falls back to actual size, which avoids a division by zero.
            view.Size = size;
            // The view is centred but never placed left of or above the panel's origin when it is
            // larger than the panel.
            view.Location = new Point(Math.Max(0, (main.ClientSize.Width - size.Width) / 2), Math.Max(0, (main.ClientSize.Height - size.Height) / 2));
        }

        private void OnDeviceHotPlug(Message m)
        {
            // Any device arrival or removal reads every camera again with no name filter.
            RefreshCamInfoList("");
        }

        private void ScreenPlayGroup()
        {
            // One player is shown per connected student, up to the number of players; players
            // beyond that are left as they were.
            for (int i = 0; i < wnds.VideoSourPlayerlist.Count && i < PhoneList.Count; i++)
                wnds.VideoSourPlayerlist[i].Visible = true;
        }

        private void bidu_Player_Rest()
        {
            // Each slot is cleared but the array and its length stay; a null array is skipped.
            for (int i = 0; bidu_Player != null && i < bidu_Player.Length; i++) bidu_Player[i] = null;
        }

        private void btpinze_Click_void()
        {
            btautoqiaozhesheng_Click_void_new("oEdof_stitch.exe");
        }

        private void MultiChannelform_button1_Click(object sender, EventArgs e)
        {
            MultiChannelform.Close();
        }

        private void btDianPingDraw_Click(object sender, EventArgs e)
        {
            ShowLeftPage(plPage11);
            // The overlay canvas gets mouse state 1 while the button is selected and 0 otherwise.
            VideoDraw.KoSetMouseState(btDianPingDraw.Selected ? 1 : 0);
        }

        private void btMeause_t_Click(object sender, EventArgs e)
        {
            ShowLeftPage(plPage13);
            Docmeasure.Visible = true;
        }

        private void btMeause_t_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the measure button hides the measure panel with it; showing the button again
            // does not show the panel.
            if (!btMeause_t.Visible) Docmeasure.Visible = false;
        }

        private void btPull_Click(object sender, EventArgs e)
        {
            // The pull window is created and initialized once and reused until it is disposed, as
            // a closed modeless form is.
            if (pullForm == null || pullForm.IsDisposed)
            {
                pullForm = new PullForm();
                PullFormInit();
            }
            pullForm.Show(this);
        }

        private void btReportEmail_Click(object sender, EventArgs e)
        {
            SendEmail();
        }

        /// <summary>
        /// The measurement report through ExcelReport.ToExcel: one row per result in the list (its number in A, its
        /// lines from B on), and below them the picture of the selected window as drawn.
        /// </summary>
        private void btSaveAsExcel_Click(object sender, EventArgs e)
        {
            saveFileDialog.Filter = "*.xlsx|*.xlsx";
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            ExcelReport.ToExcel report = new ExcelReport.ToExcel();
            report.Open();
            // Results are separated by a blank line and their lines by CRLF: "A\r\nB\r\n\r\nC"
            // gives row 1 = 1, A, B and row 2 = 2, C.
            string[] results = tbResult.Text.Split(new[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int row = 0; row < results.Length; row++)
            {
                report.InsertText("A1", row + 1, 1, (row + 1).ToString());
                string[] lines = results[row].Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                for (int col = 0; col < lines.Length; col++) report.InsertText("A1", row + 1, col + 2, lines[col]);
            }
            // The picture goes to the temp folder under the chosen file's base name with .jpg and
            // is inserted two rows below the last result only when KoSaveFile returns 1; three
            // results put it at A5.
            string picture = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + ".jpg");
            if (wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(picture, 0) == 1) report.InsertPicture("A" + (results.Length + 2), picture);
            report.SaveFile(saveFileDialog.FileName);
            report.Dispose();
        }

        private void btSaveAsWord_Click(object sender, EventArgs e)
        {
            // Writes the result text unchanged to the chosen .txt file.
            saveFileDialog.Filter = "*.txt|*.txt";
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            File.WriteAllText(saveFileDialog.FileName, tbResult.Text);
        }

        private void btOpenStuditAskList_Click(object sender, EventArgs e)
        {
            // The ask window is shown only when it exists and is not disposed; this handler does
            // not create it.
            if (Str_StudentAskform != null && !Str_StudentAskform.IsDisposed) Str_StudentAskform.Show(this);
        }

        private void btStuditAsk_Click(object sender, MouseEventArgs e)
        {
            IsToStuditAsking = !IsToStuditAsking;
        }

        /// <summary>The homework file, then the students to send it to (ToWorkHomeform, MainForm.PullTargetsAndHomework.cs).</summary>
        private void btToWorkHome_Click(object sender, MouseEventArgs e)
        {
            // Cancelling the file choice opens nothing; otherwise a new target window is created
            // each time.
            if (toWorkHomeOpenFileDialog.ShowDialog(this) != DialogResult.OK) return;
            ToWorkHomeform = new ToWorkHomeForm();
            ToWorkHomeformInit();
            ToWorkHomeform.Show(this);
        }

        /// <summary>
        /// Closing the ask window also turns asking off.
        /// </summary>
        private void Str_StudentAskform_FormClosed(object sender, FormClosedEventArgs e) { IsToStuditAsking = false; }
        private void Str_StudentAskform_btFontSetting_Click(object sender, MouseEventArgs e)
        {
            // The chosen font applies to both the input box and the history box.
            if (fontDialog1.ShowDialog(this) == DialogResult.OK) Str_StudentAskform.textBox2.Font = Str_StudentAskform.textBox3.Font = fontDialog1.Font;
        }
        private void Str_StudentAskform_btFontSetting_MouseEnter(object sender, EventArgs e) { ((Control)sender).BackColor = Color.Gray; }
        private void Str_StudentAskform_btFontSetting_MouseLeave(object sender, EventArgs e) { ((Control)sender).BackColor = Str_StudentAskform.BackColor; }
        private void Str_StudentAskform_btMsgOutput_Click(object sender, MouseEventArgs e)
        {
            saveFileDialog.Filter = "*.txt|*.txt";
            if (saveFileDialog.ShowDialog() == DialogResult.OK) File.WriteAllText(saveFileDialog.FileName, Str_StudentAskform.textBox3.Text);
        }
        private void Str_StudentAskform_btNomsg_Click(object sender, MouseEventArgs e) { Str_StudentAskform.textBox3.Clear(); }
        private void Str_StudentAskform_btSnapShot_MouseDown(object sender, MouseEventArgs e) { btTraf_Click(sender, e); }
        private void Str_StudentAskform_btWorkHomeImage_MouseDown(object sender, MouseEventArgs e) { btToWorkHome_Click(sender, e); }
        /// <summary>
        /// A text message over the chat link, as the receivers (Recv, Receive in MainForm.ChatSocketsAndHandUp.cs)
        /// read it: head byte 0, then "sender:text". A student sends it to the teacher
        /// (ClientSendMsg); the teacher, named as SendFile names it, to every student connected.
        /// </summary>
        private void Str_StudentAskform_btnSend_Click(object sender, MouseEventArgs e)
        {
            // Text that is empty or only whitespace is not sent.
            if (Str_StudentAskform.textBox2.Text.Trim() == "") return;
            if (SocketClient != null && SocketClient.Connected)
                ClientSendMsg(0, Camera_User_Info.StudentName + ":" + Str_StudentAskform.textBox2.Text);
            else
            {
                // The text, with its sender prefix, is UTF-8 copied one byte in, leaving buffer[0]
                // as the 0 head byte.
                byte[] text = System.Text.Encoding.UTF8.GetBytes("老师:" + Str_StudentAskform.textBox2.Text);
                byte[] buffer = new byte[text.Length + 1];
                Buffer.BlockCopy(text, 0, buffer, 1, text.Length);
                // listSock is locked so the list cannot change while the message goes to each
                // socket.
                lock (listSock)
                    foreach (Socket student in listSock) student.Send(buffer);
            }
            // Only the typed text, without the sender name, is added to the history, and the input
            // is then cleared.
            Str_StudentAskform.textBox3.AppendText(Str_StudentAskform.textBox2.Text + Environment.NewLine);
            Str_StudentAskform.textBox2.Clear();
        }
        private void Str_StudentAskform_button3_Click(object sender, EventArgs e) { Str_StudentAskform.Close(); }
        private void Str_StudentAskform_textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter sends and Shift+Enter does not; the null event arguments are never read by the
            // send handler.
            if (e.KeyCode == Keys.Enter && !e.Shift) Str_StudentAskform_btnSend_Click(sender, null);
        }
        private void Str_StudentAskform_textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallowing the carriage return keeps Enter from adding a line break to the input.
            if (e.KeyChar == '\r') e.Handled = true;
        }
        private void Str_StudentAskform_textBox3_TextChanged(object sender, EventArgs e)
        {
            // Keeps the history scrolled to its newest line.
            Str_StudentAskform.textBox3.SelectionStart = Str_StudentAskform.textBox3.TextLength;
            Str_StudentAskform.textBox3.ScrollToCaret();
        }

        #endregion
    }
}
